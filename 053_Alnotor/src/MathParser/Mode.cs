namespace MathParser {
    #region EnumMode

    /// <summary>
    /// Режим работы калькулятора.
    /// RadianMode – рассчет производится в радианной мере углов 
    /// DegreeMode – рассчет производится в градусной мере углов 
    /// GradeMode – рассчет производится в градах
    /// </summary>
    public enum Mode {
        /// <summary>
        /// Sets the angle unit that trigonometric functions take and return. For example, a right
        /// angle is 90 in DEG and 100 in GRAD.
        /// </summary>
        RAD,
        DEG,
        GRAD
    }
    #endregion
}
