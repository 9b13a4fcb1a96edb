/*
 * Fixes AbsValueExpression's value type to bool and passes the expression string through.
 */
namespace jalriNor.Cs.Expressions
{
    public abstract class AbsBoolExpression : AbsValueExpression<bool>
    {
        public AbsBoolExpression(string expressionStr) : base(expressionStr) { }
    }
}
