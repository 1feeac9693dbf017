/*
 * Node types for a parsed permission expression. Each node carries an ExpressionType tag that
 * PermissionEvaluator switches on to pick its cast: BooleanExpression joins two child nodes with
 * an operator, and Literal holds one privilege name. Nodes are never changed after construction.
 */
using System;

// The expression classes are used internally by the PermissionParser to represent
// an executable permissions expression.
namespace Obrotro.ObtaNo.Web.Security
{
	/// <summary>
	/// Base class from which all expressions derive.
	/// </summary>
	internal abstract class Expression
	{
		private ExpressionType _type;

		/// <summary>
		/// Subclasses pass a fixed tag, which must match the concrete class because the evaluator
		/// casts based on it.
		/// </summary>
		public Expression(ExpressionType type)
		{
			_type = type;
		}

		/// <summary>
		/// Type of the expression
		/// </summary>
		public ExpressionType Type
		{
			get { return _type; }
		}
	}

	/// <summary>
	/// Represents a compound boolean expression
	/// </summary>
	internal class BooleanExpression: Expression
	{
		Expression _lhs;
		Expression _rhs;
		BooleanOperator _op;

		/// <summary>
		/// Constructor for objects encapsulating a compound boolean expression.
		/// </summary>
		public BooleanExpression(Expression lhs, BooleanOperator op, Expression rhs): base(ExpressionType.Boolean)
		{
			// Arguments arrive as lhs, op, rhs, in reading order.
			_lhs = lhs;
			_op = op;
			_rhs = rhs;
		}

		/// <summary>
		/// Left hand side of the expression
		/// </summary>
		public Expression Lhs
		{
			get { return _lhs; }
		}

		/// <summary>
		/// Operator of the expression
		/// </summary>
		public BooleanOperator Op
		{
			get { return _op; }
		}

		/// <summary>
		/// Right hand side of the expression
		/// </summary>
		public Expression Rhs
		{
			get { return _rhs; }
		}
	}

	/// <summary>
	/// Represents a singlar permission literal sub-expression.
	/// </summary>
	internal class Literal: Expression
	{
		string _text;

		/// <summary>
		/// Constuctor for a permissions literal
		/// </summary>
		/// <param name="text">Permissions literals</param>
		public Literal(string text): base(ExpressionType.Literal)
		{
			// Matched against assigned privileges ignoring case but not whitespace.
			_text = text;
		}

		/// <summary>
		/// Text of the permission literal
		/// </summary>
		public string Text
		{
			get { return _text; }
		}

	}

}
