namespace Ixberex
{
    /// <summary>
    /// Part of saved data. SetDataDirty tells the recorder given to SetDirtyRecorder (the owner
    /// that saves it) that there is something to save.
    /// </summary>
    public class IDataClass
    {
        private DataDirtyHandler m_DirtyRecorder;

        public void SetDirtyRecorder(DataDirtyHandler recorder)
        {
            m_DirtyRecorder = recorder;
        }

        public virtual void SetDataDirty()
        {
            if (m_DirtyRecorder != null)
            {
                m_DirtyRecorder.SetDataDirty();
            }
        }
    }
}
