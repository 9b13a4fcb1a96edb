namespace jalriNor.Cs.Expressions
{
    /// <summary>
    /// Base of an expression of value type T, built from its expression string.
    /// </summary>
    public abstract class AbsValueExpression<T>
    {
        public AbsValueExpression(string expressionStr)
        {
        }
    }
}
