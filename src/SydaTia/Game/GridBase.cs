namespace SydaTia.Game
{
    /// <summary>
    /// A board of m_GridWidth columns by m_GridHeight rows; Init runs from the constructor.
    /// </summary>
    public abstract class GridBase
    {
        protected int m_GridWidth;
        protected int m_GridHeight;
        protected State m_State = State.INIT;
        protected IMatchChecker m_MatchChecker;

        public GridBase(int width, int height, IMatchChecker matchChecker)
        {
            m_GridWidth = width;
            m_GridHeight = height;
            m_MatchChecker = matchChecker;
            Init();
        }

        protected virtual void Init()
        {
            m_State = State.INIT;
        }
    }
}
