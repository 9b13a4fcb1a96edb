namespace jalriNor.Cs.Expressions
{
    /// <summary> 如果传入的表达式值不是 true 就表示不会执行 Invoke </summary>
    public abstract class AbsBoolYxExpression : AbsYxValueExpression<bool>
    {
        /// <summary>
        /// Same as AbsBoolExpression, but over AbsYxValueExpression; the string is passed through
        /// unchanged.
        /// </summary>
        public AbsBoolYxExpression(string expressionStr) : base(expressionStr) { }
    }
}
