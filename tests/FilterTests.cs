/*
 * Tests the plug-in's filter functions: direct IIR filtering, analog and digital responses,
 * delays, IIR and linear-phase FIR design and I0, with design tests reading gains back through
 * dspl_freqz rather than checking coefficients.
 */
using System;
using System.Linq;
using System.Numerics;
using SMath.Math.Numeric;
using Xunit;
using static Host;

public class FilterTests
{
	/// <summary>
	/// b = [0, 1] over a = [1, 0] in powers of z^−1 is a one-sample delay: unit gain, phase −w,
	/// group and phase delay 1.
	/// </summary>
	private static readonly TNumber Delay = Col(0, 1), Rest = Col(1, 0);

	/// <summary>|H(e^jw)| of b, a in powers of z^−1, through dspl_freqz.</summary>
	private static double[] Gain(TNumber b, TNumber a, params double[] w)
	{
		// The order is one less than the length of b, which is why FirGain makes a as long as h.
		var h = Eval("dspl_freqz", b, a, new TNumber(Re(b).Length - 1), Col(w));
		return Re(h).Zip(Im(h), (re, im) => new Complex(re, im).Magnitude).ToArray();
	}

	/// <summary>The same for taps h, with a = [1; 0; ...] as long as h.</summary>
	private static double[] FirGain(TNumber h, params double[] w)
	{
		return Gain(h, Col(Re(h).Select((x, i) => i == 0 ? 1.0 : 0).ToArray()), w);
	}

	[Fact]
	public void FilterIir()
	{
		// With a0 = 2, y[n] = (x[n] + x[n−1])/2 from a zero start, so 1, 2, 3 gives 0.5, 1.5, 2.5;
		// next, a = [1, −0.5] feeds back half of y[n−1], so an impulse decays 1, 0.5, 0.25.
		Near(new[] { 0.5, 1.5, 2.5 }, Re(Eval("dspl_filter_iir", Col(1, 1), Col(2, 0), new TNumber(1), Col(1, 2, 3))));
		Near(new[] { 1, 0.5, 0.25 }, Re(Eval("dspl_filter_iir", Col(1), Col(1, -0.5), new TNumber(1), Col(1, 0, 0))));
		Assert.Equal("error code: 0x04092226", Error("dspl_filter_iir", Col(1, 1), Col(0, 1), new TNumber(1), Col(1)));
	}

	[Fact]
	public void AnalogAndDigitalResponses()
	{
		// b = [1, 0], a = [1, 1] in ascending powers of s is 1/(1 + s), which at w = 1 is 1/(1 +
		// j) = 0.5 − 0.5j.
		var h = Eval("dspl_freqs", Col(1, 0), Col(1, 1), new TNumber(1), Col(1));
		Near(new[] { 0.5, -0.5 }, new[] { Re(h)[0], Im(h)[0] });
		h = Eval("dspl_freqz", Delay, Rest, new TNumber(1), Col(Math.PI / 2));
		Near(new[] { 0.0, -1 }, new[] { Re(h)[0], Im(h)[0] });
		Assert.Equal("error code: 0x16201800", Error("dspl_freqs", new TNumber(1), Col(1, 1), new TNumber(1), Col(1)));
	}

	[Fact]
	public void FilterFreqRespWithFlags()
	{
		var r = Items(Eval("dspl_filter_freq_resp", Delay, Rest, new TNumber(1), Col(1, 2, 4), new TNumber(4)));
		Near(new[] { 1.0, 1, 1 }, Re(r[0]));
		Near(new[] { -1.0, -2, -4 }, Re(r[1]));
		Near(new[] { 1.0, 1, 1 }, Re(r[2]));
		// Flags 1 + 2 give the analog 1/(1 + s) with its magnitude in decibels: 10·log10(1/2),
		// phase −π/4 and group delay 1/(1 + w²) = 0.5.
		r = Items(Eval("dspl_filter_freq_resp", Col(1, 0), Col(1, 1), new TNumber(1), Col(1), new TNumber(1 + 2)));
		Near(new[] { -10 * Math.Log10(2), -Math.PI / 4, 0.5 }, r.Select(v => Re(v)[0]).ToArray());
	}

	[Fact]
	public void GroupAndPhaseDelay()
	{
		Near(new[] { 1.0, 1 }, Re(Eval("dspl_group_delay", Delay, Rest, new TNumber(1), new TNumber(0), Col(0.5, 3))));
		Near(new[] { 1.0, 1, 1 }, Re(Eval("dspl_phase_delay", Delay, Rest, new TNumber(1), new TNumber(0), Col(0.5, 2, 3.5))));
		Near(new[] { 0.5 }, Re(Eval("dspl_group_delay", Col(1, 0), Col(1, 1), new TNumber(1), new TNumber(1), Col(1))));
	}

	[Theory]
	[InlineData(0x101, 0.5, 0, new double[] { 0, 0.5 }, new double[] { 0, -3 })]
	[InlineData(0x402, 0.3, 0, new double[] { 0.3, 1 }, new double[] { -40, 0 })]
	[InlineData(0x804, 0.2, 0.5, new double[] { 0.2, 0.5 }, new double[] { -3, -3 })]
	[InlineData(0x208, 0.2, 0.5, new double[] { 0, 0.2, 0.5, 1 }, new double[] { 0, -3, -3, 0 })]
	public void IirPutsThePrototypeEdgesOnTheBand(int type, double w0, double w1, double[] w, double[] gainDb)
	{
		var ba = Items(Eval("dspl_iir", new TNumber(3), new TNumber(40), new TNumber(3), new TNumber(w0), new TNumber(w1), new TNumber(type)));
		Assert.Equal(1.0, Re(ba[1])[0]);
		// Edge frequencies in w are in units of π; gains are compared in decibels within 1e-6.
		Near(gainDb, Gain(ba[0], ba[1], w.Select(x => Math.PI * x).ToArray()).Select(g => 20 * Math.Log10(g)).ToArray(), 1e-6);
	}

	[Fact]
	public void IirRefusesAMixedType()
	{
		Assert.Equal("error code: 0x06092025", Error("dspl_iir", new TNumber(3), new TNumber(40), new TNumber(2), new TNumber(0.5), new TNumber(0), new TNumber(3)));
	}

	[Fact]
	public void FirLinphase()
	{
		var h = Eval("dspl_fir_linphase", new TNumber(20), new TNumber(0.3), new TNumber(0), new TNumber(1), new TNumber(0x800), new TNumber(0));
		Near(Re(h), Re(h).Reverse().ToArray());
		var gain = FirGain(h, 0, 0.6 * Math.PI);
		Assert.InRange(gain[0], 0.99, 1.01);
		Assert.True(gain[1] < 0.01);
		// Two edges, 0.3 and 0.6: the gain at 0.45π, between them, must stay under 0.01.
		var kaiser = Eval("dspl_fir_linphase", new TNumber(30), new TNumber(0.3), new TNumber(0.6), new TNumber(8), new TNumber(0x100000), new TNumber(6));
		Assert.True(FirGain(kaiser, 0.45 * Math.PI)[0] < 0.01);
		// Order 21 is refused with the same band that order 20 accepts.
		Assert.Equal("error code: 0x06091518", Error("dspl_fir_linphase", new TNumber(21), new TNumber(0.3), new TNumber(0), new TNumber(2), new TNumber(0x800), new TNumber(0)));
		Assert.Equal("error code: 0x23092025", Error("dspl_fir_linphase", new TNumber(20), new TNumber(0.3), new TNumber(0), new TNumber(1), new TNumber(3), new TNumber(0)));
	}

	[Fact]
	public void BesselI0()
	{
		Near(new[] { 1, 1.266065878, 2.279585302 }, Re(Eval("dspl_bessel_i0", Col(0, 1, 2))), 1e-8);
	}
}
