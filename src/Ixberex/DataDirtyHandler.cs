namespace Ixberex
{
    /// <summary>
    /// Saved data that keeps its own dirty flag: SetDataDirty sets it and passes on to the
    /// recorder, if any. Saving clears it.
    /// </summary>
    public class DataDirtyHandler : IDataClass
    {
        private bool m_IsDataDirty;

        public bool isDataDirty
        {
            get { return m_IsDataDirty; }
        }

        public override void SetDataDirty()
        {
            m_IsDataDirty = true;
            base.SetDataDirty();
        }

        public void ClearDataDirty()
        {
            m_IsDataDirty = false;
        }
    }
}
