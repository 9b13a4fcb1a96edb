namespace jalriNor.Cs.Expressions
{
    /// <summary>
    /// Base of a yX expression of value type T, built from its expression string.
    /// </summary>
    public abstract class AbsYxValueExpression<T>
    {
        public AbsYxValueExpression(string expressionStr)
        {
        }
    }
}
