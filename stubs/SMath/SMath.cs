// Stand-in for SMath Studio, the host program that loads this plug-in. No registry serves it, so
// this plain replacement holds only the types and members that the plug-in, its example and its
// tests use: terms, their descriptions, the plug-in interfaces and the numeric values.
using System;
using SMath.Math;
using SMath.Math.Numeric;

namespace SMath.Manager
{
	public enum TermType { Function }

	/// <summary>A function name with its argument count; two terms are equal when both are.</summary>
	public class Term
	{
		public Term(string text, TermType type, int argsCount)
		{
			Text = text;
			Type = type;
			ArgsCount = argsCount;
		}

		public string Text { get; }
		public TermType Type { get; }
		public int ArgsCount { get; }

		public override bool Equals(object obj)
		{
			return obj is Term term && term.Text == Text && term.ArgsCount == ArgsCount;
		}

		public override int GetHashCode()
		{
			return Text.GetHashCode() ^ ArgsCount;
		}
	}

	/// <summary>An expression of the worksheet, here only the term at its root.</summary>
	public class Entry
	{
		public Entry(Term term)
		{
			Term = term;
		}

		public Term Term { get; }
	}

	public enum ArgumentSections { RealNumber, Matrix, Text }

	public class ArgumentInfo
	{
		public ArgumentInfo(ArgumentSections section)
		{
			Section = section;
		}

		public ArgumentSections Section { get; }
	}

	/// <summary>What the host shows of a function: name, description and arguments.</summary>
	public class TermInfo
	{
		public TermInfo(string text, TermType type, string description, params ArgumentInfo[] arguments)
		{
			Text = text;
			Type = type;
			Description = description;
			Arguments = arguments;
		}

		public string Text { get; }
		public TermType Type { get; }
		public string Description { get; }
		public ArgumentInfo[] Arguments { get; }
		public int ArgsCount => Arguments.Length;
	}

	public interface IPlugin : IDisposable
	{
		void Initialize();
	}

	public interface IPluginHandleEvaluation : IPlugin
	{
		TermInfo[] TermsHandled { get; }
		bool TryEvaluateExpression(Entry value, Store context, out Entry result);
	}

	public interface IPluginLowLevelEvaluation : IPlugin
	{
		bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result);
	}
}

namespace SMath.Math
{
	/// <summary>The worksheet's variables; nothing here reads them.</summary>
	public class Store
	{
	}
}

namespace SMath.Math.Numeric
{
	/// <summary>The value inside a TNumber: a number, a matrix or a text.</summary>
	public abstract class TValue
	{
		public virtual double ToDouble()
		{
			throw new InvalidCastException("a real number is expected");
		}
	}

	public class TComplex : TValue
	{
		public TComplex(double re, double im)
		{
			Re = re;
			Im = im;
		}

		public double Re { get; }
		public double Im { get; }

		public override double ToDouble()
		{
			return Im == 0 ? Re : base.ToDouble();
		}
	}

	public struct TNumber
	{
		public TValue obj;

		public TNumber(TValue obj)
		{
			this.obj = obj;
		}

		public TNumber(double re, double im = 0)
		{
			obj = new TComplex(re, im);
		}
	}

	public class TMatrix : TValue
	{
		public TNumber[,] unit;

		public TMatrix(TNumber[,] unit)
		{
			this.unit = unit;
		}

		public static implicit operator TNumber(TMatrix matrix)
		{
			return new TNumber(matrix);
		}

		public static explicit operator TMatrix(TNumber number)
		{
			return number.obj as TMatrix ?? throw new InvalidCastException("a matrix is expected");
		}
	}
}

namespace SMath.Math.Symbolic
{
	/// <summary>A text value, such as a window name.</summary>
	public class TString : TValue
	{
		public TString(string text)
		{
			Text = text;
		}

		public string Text { get; }
	}
}
