namespace Ixberex
{
    /// <summary>
    /// A table int, converted to and from int implicitly.
    /// </summary>
    public struct EInt
    {
        private int m_Value;

        public static implicit operator EInt(int value)
        {
            EInt result;
            result.m_Value = value;
            return result;
        }

        public static implicit operator int(EInt value)
        {
            return value.m_Value;
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}
