/*
 * Checks the array functions of the plug-in through Host: each test evaluates a function by name
 * and compares the real and imaginary parts of the result, or the exact text of the error raised,
 * with small hand-checked vectors.
 */
using System.Linq;
using SMath.Manager;
using SMath.Math.Numeric;
using SMath.Math.Symbolic;
using Xunit;
using static Host;

public class ArrayTests
{
	[Fact]
	public void ListsEveryFunctionWithItsArguments()
	{
		Assert.Contains(Plugin.TermsHandled, info => info.Text == "dspl_ones" && info.ArgsCount == 1);
		foreach (var info in Plugin.TermsHandled)
		{
			// The description names the function and one argument per count.
			var head = info.Description.Substring(0, info.Description.IndexOf(')'));
			// Substring(0, -1) throws when a description has no ')', so that case fails here too;
			// otherwise the text before the first ')' must hold ArgsCount − 1 commas.
			Assert.StartsWith(info.Text + "(", head);
			Assert.Equal(info.ArgsCount, head.Count(c => c == ',') + 1);
		}
	}

	[Fact]
	public void UnknownTermIsNotEvaluated()
	{
		var result = new TNumber();
		// dspl_ones is listed for one argument only, so a call with two must make
		// NumericEvaluation return false.
		Assert.False(Plugin.NumericEvaluation(new Term("dspl_ones", TermType.Function, 2), new TNumber[2], ref result));
	}

	[Fact]
	public void Ones()
	{
		Assert.Equal(new[] { 1.0, 1.0, 1.0 }, Re(Eval("dspl_ones", new TNumber(3))));
		Assert.Equal("error code: 0x19092605", Error("dspl_ones", new TNumber(0)));
	}

	[Fact]
	public void ConcatKeepsComplexValues()
	{
		// Only the first item is complex, 1 + 2i; the real items from the second column get zero
		// imaginary parts.
		var result = Eval("dspl_concat", Col(new TNumber(1, 2)), Col(3, 4));
		Assert.Equal(new[] { 1.0, 3, 4 }, Re(result));
		Assert.Equal(new[] { 2.0, 0, 0 }, Im(result));
	}

	[Fact]
	public void Flipip()
	{
		var result = Eval("dspl_flipip", Col(new TNumber(1, 1), new TNumber(2), new TNumber(3, -1)));
		Assert.Equal(new[] { 3.0, 2, 1 }, Re(result));
		Assert.Equal(new[] { -1.0, 0, 1 }, Im(result));
	}

	[Fact]
	public void FftShift()
	{
		// With five items the last two move to the front.
		Assert.Equal(new[] { 3.0, 4, 0, 1, 2 }, Re(Eval("dspl_fft_shift", Col(0, 1, 2, 3, 4))));
	}

	[Fact]
	public void ScaleLin()
	{
		// 0..10 maps onto −1..1, so 5 lands on 0; an input range from 2 to 2 has no width and is
		// refused.
		Assert.Equal(new[] { -1.0, 0, 1 }, Re(Eval("dspl_scale_lin", Col(0, 5, 10), new TNumber(0), new TNumber(10), new TNumber(-1), new TNumber(1))));
		Assert.Equal("error code: 0x13091413", Error("dspl_scale_lin", Col(1), new TNumber(2), new TNumber(2), new TNumber(0), new TNumber(1)));
	}

	[Fact]
	public void LinspaceAndLogspace()
	{
		// The fourth argument 0 includes the end point (step 0.25), 1 leaves it out (step 0.2) and
		// 2 is refused.
		Near(new[] { 0, 0.25, 0.5, 0.75, 1 }, Re(Eval("dspl_linspace", new TNumber(0), new TNumber(1), new TNumber(5), new TNumber(0))));
		Near(new[] { 0, 0.2, 0.4, 0.6, 0.8 }, Re(Eval("dspl_linspace", new TNumber(0), new TNumber(1), new TNumber(5), new TNumber(1))));
		Assert.Equal("error code: 0x19251320", Error("dspl_linspace", new TNumber(0), new TNumber(1), new TNumber(5), new TNumber(2)));
		Near(new[] { 1.0, 10, 100 }, Re(Eval("dspl_logspace", new TNumber(0), new TNumber(2), new TNumber(3), new TNumber(0))));
	}

	[Fact]
	public void Decimate()
	{
		// Every third item from the first: indices 0, 3 and 6.
		Assert.Equal(new[] { 1.0, 4, 7 }, Re(Eval("dspl_decimate", Col(1, 2, 3, 4, 5, 6, 7), new TNumber(3))));
		Assert.Equal("error code: 0x19092605", Error("dspl_decimate", Col(1, 2), new TNumber(0)));
	}

	[Fact]
	public void SumOfMatrix()
	{
		var unit = new TNumber[2, 2] { { new TNumber(1), new TNumber(2) }, { new TNumber(3), new TNumber(4) } };
		Assert.Equal(10.0, Eval("dspl_sum", new TMatrix(unit)).obj.ToDouble());
	}

	[Fact]
	public void SumSqr()
	{
		Assert.Equal(14.0, Eval("dspl_sum_sqr", Col(1, 2, 3)).obj.ToDouble());
	}

	[Fact]
	public void Window()
	{
		Near(new[] { 0, 0.5, 1, 0.5, 0 }, Re(Eval("dspl_window", new TNumber(1), new TNumber(5), new TNumber(new TString("hann")))));
		Near(new[] { 0, 0.34, 1, 0.34, 0 }, Re(Eval("dspl_window", new TNumber(1), new TNumber(5))));
		// A vector first argument scales the window item by item: Hann of three points is 0, 1, 0,
		// so 2, 4, 6 gives 0, 4, 0; a vector shorter than the length is refused.
		Near(new[] { 0.0, 4, 0 }, Re(Eval("dspl_window", Col(2, 4, 6, 8), new TNumber(3), new TNumber(new TString("hann")))));
		Assert.Equal("error code: 0x23092025", Error("dspl_window", new TNumber(1), new TNumber(5), new TNumber(new TString("hat"))));
		Assert.Equal("error code: 0x19092605", Error("dspl_window", Col(1, 2), new TNumber(3), new TNumber(new TString("hann"))));
	}
}
