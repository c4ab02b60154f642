namespace Ixberex
{
    /// <summary>
    /// A table float, converted to and from float implicitly.
    /// </summary>
    public struct EFloat
    {
        private float m_Value;

        public static implicit operator EFloat(float value)
        {
            EFloat result;
            result.m_Value = value;
            return result;
        }

        public static implicit operator float(EFloat value)
        {
            return value.m_Value;
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}
