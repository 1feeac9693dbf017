using System;

namespace Obrotro.ObtaNo.Web.Security
{
	/// <summary>
	/// Parses a permissions expression: privilege literals joined by '+' (and) and '|' (or),
	/// where '+' binds tighter than '|'. "A+B|C" reads as (A and B) or C.
	/// </summary>
	internal class PermissionParser
	{
		public Expression Parse(string expression)
		{
			Expression result = null;
			foreach (string orTerm in expression.Split('|'))
			{
				Expression term = null;
				foreach (string name in orTerm.Split('+'))
				{
					string text = name.Trim();
					if (text.Length == 0)
					{
						throw new ArgumentException("Empty privilege in permission expression: " + expression, "expression");
					}
					Expression literal = new Literal(text);
					term = (term == null) ? literal : new BooleanExpression(term, BooleanOperator.And, literal);
				}
				result = (result == null) ? term : new BooleanExpression(result, BooleanOperator.Or, term);
			}
			return result;
		}
	}
}
