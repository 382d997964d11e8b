/*
 * Defines an abstract position whose order comes only from Line and then Column, with offset and
 * Point conversion left to subclasses. CompareTo does all the ordering. The < and <= operators
 * call it after rejecting a null left operand, and > and >= reuse them with the operands swapped.
 * Equality goes through Equals instead, so it stays separate from the ordering.
 */
using System;
using System.Drawing;

namespace Telvinia.Data.Base
{
	/// <summary>
	/// A read-only abstract exact position in a document
	/// that specifies a specific line, column and character offset.
	/// </summary>
	[Serializable]
	public abstract class DocPosAbsRO : System.IComparable
	{	
		#region properties
		
		/// <summary>The column of this position.</summary>
		public abstract int Column { get; set; }
		/// <summary>The line of this position.</summary>
		public abstract int Line { get; set; }

		/// <summary>The zero-based index of this position.</summary>
		public abstract int offset { get; set; }
		#endregion

		#region operators

		/// <summary>Is position <c>a</c> less than position <c>b</c>?</summary>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if <c>a</c> is null (note that this operator is left-hand-
		/// /right-hand-specific).
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// Thrown if <c>b</c> is null or not a position.
		/// </exception>
		public static bool operator <(DocPosAbsRO a, DocPosAbsRO b)
		{
			// The cast to object avoids calling this class's == operator. Checking here turns a
			// null left operand into ArgumentNullException rather than a NullReferenceException
			// from CompareTo, while a null right operand reaches CompareTo and becomes
			// ArgumentException.
			if ((object)a == null)
                throw new ArgumentNullException("a");

			return a.CompareTo(b) < 0;
		}
		
		/// <summary>Is position <c>a</c> greater than position <c>b</c>?</summary>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if <c>b</c> is null (note that this operator is left-hand-
		/// /right-hand-specific).
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// Thrown if <c>a</c> is null or not a position.
		/// </exception>
		public static bool operator >(DocPosAbsRO a, DocPosAbsRO b)
		{
			// Swapping the operands reuses <, so the null check applies to b and a null a is
			// reported by CompareTo.
			return b < a; // intentional
		}
		
		/// <summary>Is position <c>a</c> less than or equal to the
		/// position <c>b</c>?</summary>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if <c>a</c> is null (note that this operator is left-hand-
		/// /right-hand-specific).
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// Thrown if <c>b</c> is null or not a position.
		/// </exception>
		public static bool operator <=(DocPosAbsRO a, DocPosAbsRO b)
		{
			if ((object)a == null)
                throw new ArgumentNullException("a");

			return a.CompareTo(b) <= 0;
		}
		
		/// <summary>Is position <c>a</c> greater than or equal to the
		/// position <c>b</c>?</summary>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown if <c>b</c> is null (note that this operator is left-hand-
		/// /right-hand-specific).
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// Thrown if <c>a</c> is null or not a position.
		/// </exception>
		public static bool operator >=(DocPosAbsRO a, DocPosAbsRO b)
		{
			// Same swap as in >: b must be non-null.
			return b <= a; // intentional
		}
		
		/// <summary>
		/// Tests if <paramref name="a"/> marks the same position as
		/// <paramref name="b"/>.
		/// </summary>
		public static bool operator ==(DocPosAbsRO a, DocPosAbsRO b)
		{
			// Casting to object keeps this test from re-entering the operator. Two nulls are
			// equal, and a null left operand with a non-null right one is unequal.
			if ((object)a != null)
                return a.Equals((object)b);
            else
                // note that this operator is left-hand-/right-hand-specific
                return (object)b == null;
		}
		
		/// <summary>
		/// Tests if <paramref name="a"/> marks a position other than the one
		/// marked by <paramref name="b"/>.
		/// </summary>
		public static bool operator !=(DocPosAbsRO a, DocPosAbsRO b)
		{
			return !(a == b);
		}
		#endregion

		#region methods
		/// <summary>Compares this instance to a specific object.
		/// This method is to satisfy to the contract in
		/// <see cref="System.IComparable"/>.</summary>
		/// <param name="value">The value to compare this instance to.</param>
		public int CompareTo(object value)
		{
			// Null throws instead of returning a value, so <, <=, > and >= all throw on a null
			// operand.
			if (value == null)
                throw new ArgumentException("must not be null", "value");

			DocPosAbsRO position = value as DocPosAbsRO;
			if (position == null)
                throw new ArgumentException("must be a position", "value");

			// first compare by line, then by column
			
			if (this.Line < position.Line)
                return -1;

			if (this.Line > position.Line)
                return 1;

			if (Column < position.Column)
                return -1;

			if (Column > position.Column)
                return 1;

			// offset is never compared, so positions with the same line and column but different
			// offsets rank as equal.
			return 0;
		}

		/// <summary>Calculates the corresponding <c>Point</c>.</summary>
		public abstract Point toPoint();
		#endregion
	}
}
