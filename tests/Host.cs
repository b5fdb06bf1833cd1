/*
 * Starts one plug-in shared by all tests and lets them call its functions by name as the host
 * does, build column arguments, and read results back as real and imaginary arrays.
 */
using System;
using System.Linq;
using DSPLibrary;
using SMath.Manager;
using SMath.Math.Numeric;
using Xunit;

/// <summary>Calls the plug-in as the host does, and reads the numbers out of its results.</summary>
public static class Host
{
	/// <summary>
	/// Built on first use of Host, so Initialize runs before any evaluation.
	/// </summary>
	public static readonly Plugin Plugin = Start();

	private static Plugin Start()
	{
		var plugin = new Plugin();
		plugin.Initialize();
		return plugin;
	}

	public static TNumber Eval(string name, params TNumber[] args)
	{
		var result = new TNumber();
		Assert.True(Plugin.NumericEvaluation(new Term(name, TermType.Function, args.Length), args, ref result));
		return result;
	}

	/// <summary>The message of the error that the evaluation raises.</summary>
	public static string Error(string name, params TNumber[] args)
	{
		// Eval asserts that the call was handled, so an unhandled name also lands here, giving the
		// assertion's message.
		return Assert.ThrowsAny<Exception>(() => Eval(name, args)).Message;
	}

	public static TNumber Col(params double[] values)
	{
		var unit = new TNumber[values.Length, 1];
		for (int i = 0; i < values.Length; i++)
		{
			unit[i, 0] = new TNumber(values[i]);
		}
		return new TMatrix(unit);
	}

	public static TNumber Col(params TNumber[] values)
	{
		var unit = new TNumber[values.Length, 1];
		for (int i = 0; i < values.Length; i++)
		{
			unit[i, 0] = values[i];
		}
		return new TMatrix(unit);
	}

	public static TNumber[] Items(TNumber matrix)
	{
		// A 2-D array enumerates row by row, so a column gives its items from top to bottom.
		return ((TMatrix)matrix).unit.Cast<TNumber>().ToArray();
	}

	public static double[] Re(TNumber matrix)
	{
		return Items(matrix).Select(item => ((TComplex)item.obj).Re).ToArray();
	}

	public static double[] Im(TNumber matrix)
	{
		return Items(matrix).Select(item => ((TComplex)item.obj).Im).ToArray();
	}

	public static void Near(double[] expected, double[] actual, double tolerance = 1e-9)
	{
		Assert.Equal(expected.Length, actual.Length);
		for (int i = 0; i < expected.Length; i++)
		{
			// Absolute, not relative, difference: 1e-9 unless a test passes its own.
			Assert.True(Math.Abs(expected[i] - actual[i]) <= tolerance, $"[{i}]: expected {expected[i]}, got {actual[i]}");
		}
	}
}
