/*
 * Parser contract, all in untyped objects. It evaluates an expression or an operand pair with an
 * operator, and parses an expression plainly, by parse kind, or by search kind with an optional
 * cache flag.
 */
using System;

namespace Quaretix.InShop.Modules
{
	public interface IInshopParser
	{
		object Evaluate(object Expression);
		object Evaluate(object operand1, object operand2, Object objOperator);
		object Parse(object expression);
		Object Parse(Object expression, ParseType parseType);
		Object Parse(Object expression, SearchType searchType);
		Object Parse(Object expression, SearchType searchType, Boolean Cache);
	}
}
