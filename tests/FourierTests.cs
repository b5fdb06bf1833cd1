/*
 * Tests the plug-in's transforms on short vectors, comparing direct and fast transforms, spectrum
 * flags, Goertzel bins, convolution and the Fourier series pair.
 */
using System;
using System.Linq;
using SMath.Math.Numeric;
using Xunit;
using static Host;

public class FourierTests
{
	/// <summary>
	/// Length five, not a power of two, with complex items.
	/// </summary>
	private static readonly TNumber Complex5 = Col(new TNumber(1), new TNumber(2, 1), new TNumber(3), new TNumber(0, -1), new TNumber(5));

	[Fact]
	public void DirectTransforms()
	{
		var X = Eval("dspl_dft", Col(1, 2, 3, 4));
		// X[0] is the sum 10; X[1] = −2 + 2j and X[3] is its conjugate, as the input is real.
		Near(new[] { 10.0, -2, -2, -2 }, Re(X));
		Near(new[] { 0.0, 2, 0, -2 }, Im(X));
		var x = Eval("dspl_cidft", Eval("dspl_cdft", Complex5));
		Near(Re(Complex5), Re(x));
		Near(Im(Complex5), Im(x));
		Assert.Equal("error code: 0x19092605", Error("dspl_cdft", Col(new double[0])));
	}

	[Fact]
	public void FastTransformsOfAnyLengthMatchDirectOnes()
	{
		Near(Im(Eval("dspl_dft", Col(1, 2, 3, 4, 5, 6))), Im(Eval("dspl_fft", Col(1, 2, 3, 4, 5, 6))));
		var X = Eval("dspl_cfft", Complex5);
		Near(Re(Eval("dspl_cdft", Complex5)), Re(X));
		Near(Im(Complex5), Im(Eval("dspl_cifft", X)));
	}

	[Fact]
	public void FftMagWithFlags()
	{
		var plain = Items(Eval("dspl_fft_mag", Col(1, 2, 3, 4, 5), new TNumber(10)));
		Near(new[] { 15, 4.253254042, 2.628655561, 2.628655561, 4.253254042 }, Re(plain[0]), 1e-8);
		Near(new[] { 0.0, 2, 4, 6, 8 }, Re(plain[1]));
		// Flags 8 + 2 centre zero frequency, reordering bins to 3, 4, 0, 1, 2, and give
		// 10·log10|X|², which equals 20·log10|X|.
		var shifted = Items(Eval("dspl_fft_mag", Col(1, 2, 3, 4, 5), new TNumber(10), new TNumber(8 + 2)));
		Near(new[] { 2.628655561, 4.253254042, 15, 4.253254042, 2.628655561 }.Select(m => 20 * Math.Log10(m)).ToArray(), Re(shifted[0]), 1e-7);
		Near(new[] { -4.0, -2, 0, 2, 4 }, Re(shifted[1]));
	}

	[Fact]
	public void GoertzelGivesTheDftAtTheBins()
	{
		var X = Eval("dspl_dft", Col(1, 2, 3, 4, 5, 6));
		var G = Eval("dspl_goertzel", Col(1, 2, 3, 4, 5, 6), Col(1, 5));
		Near(new[] { Re(X)[1], Re(X)[5] }, Re(G));
		Near(new[] { Im(X)[1], Im(X)[5] }, Im(G));
		var C = Eval("dspl_cgoertzel", Complex5, Col(2));
		Near(new[] { Im(Eval("dspl_cdft", Complex5))[2] }, Im(C));
	}

	[Fact]
	public void Conv()
	{
		// [1, 2, 3] convolved with [1, j] is [1, 2 + j, 3 + 2j, 3j].
		var c = Eval("dspl_conv", Col(1, 2, 3), Col(new TNumber(1), new TNumber(0, 1)));
		Near(new[] { 1.0, 2, 3, 0 }, Re(c));
		Near(new[] { 0.0, 1, 2, 3 }, Im(c));
	}

	[Fact]
	public void FourierSeriesOfACosine()
	{
		// Eight samples of cos 2πt over T = 1; of five coefficients at 2πk, k = −2..2, only k = ±1
		// carry 0.5.
		var t = Enumerable.Range(0, 8).Select(i => i / 8.0).ToArray();
		var ws = Eval("dspl_fcoeff", Col(t), Col(t.Select(v => Math.Cos(2 * Math.PI * v)).ToArray()), new TNumber(1), new TNumber(5));
		var parts = Items(ws);
		Near(new[] { -2, -1, 0, 1, 2 }.Select(k => 2 * Math.PI * k).ToArray(), Re(parts[0]));
		Near(new[] { 0, 0.5, 0, 0.5, 0 }, Re(parts[1]));
		var y = Eval("dspl_fseries", ws, Col(0, 0.125, 0.25));
		Near(new[] { 1, Math.Sqrt(0.5), 0 }, Re(y));
		// dspl_fseries takes the pair from dspl_fcoeff either as one argument or as two.
		Near(Re(y), Re(Eval("dspl_fseries", parts[0], parts[1], Col(0, 0.125, 0.25))));
		// Unequal t and x give a plain message, not an error code.
		Assert.Equal("the sizes of vectors t and x differ", Error("dspl_fcoeff", Col(0, 1), Col(1), new TNumber(1), new TNumber(3)));
	}
}
