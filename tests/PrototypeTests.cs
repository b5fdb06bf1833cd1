/*
 * Checks the analog prototypes: coefficients in ascending powers of s must give the stated gain at
 * s = 0 and s = j, and the zeros and poles of each _zp variant must be their roots.
 */
using System;
using System.Linq;
using System.Numerics;
using SMath.Math.Numeric;
using Xunit;
using static Host;

public class PrototypeTests
{
	/// <summary>Σ c[i]·s^i.</summary>
	public static Complex Poly(double[] c, Complex s)
	{
		// Horner's rule from the top: c = [1, 2], s = 3 gives 2, then 2·3 + 1 = 7.
		return c.Reverse().Aggregate(Complex.Zero, (sum, x) => sum * s + x);
	}

	[Theory]
	[InlineData("dspl_butter_ap", new double[] { 3, 4 }, 0, -3, 0)]
	[InlineData("dspl_cheby1_ap", new double[] { 1, 4 }, -1, -1, 0)]
	[InlineData("dspl_cheby2_ap", new double[] { 40, 5 }, 0, -40, 4)]
	[InlineData("dspl_ellip_ap", new double[] { 1, 40, 4 }, -1, -1, 4)]
	public void CoefficientsZerosAndPolesDescribeTheFilter(string name, double[] args, double dc, double edge, int zeros)
	{
		var ba = Items(Eval(name, args.Select(x => new TNumber(x)).ToArray()));
		double[] b = Re(ba[0]), a = Re(ba[1]);
		// The last argument is the order, so a has order + 1 coefficients.
		Assert.Equal((int)args.Last() + 1, a.Length);
		Assert.Equal(dc, 20 * Math.Log10(Math.Abs(b[0] / a[0])), 9);
		Assert.Equal(edge, 20 * Math.Log10((Poly(b, Complex.ImaginaryOne) / Poly(a, Complex.ImaginaryOne)).Magnitude), 9);
		var zp = Items(Eval(name + "_zp", args.Select(x => new TNumber(x)).ToArray()));
		var z = Re(zp[0]).Zip(Im(zp[0]), (re, im) => new Complex(re, im)).ToArray();
		var p = Re(zp[1]).Zip(Im(zp[1]), (re, im) => new Complex(re, im)).ToArray();
		Assert.Equal(zeros, z.Length);
		Assert.All(z, r => Assert.True(Poly(b, r).Magnitude < 1e-9 && Math.Abs(r.Real) < 1e-12));
		Assert.Equal(a.Length - 1, p.Length);
		// Zeros lie on the imaginary axis; poles must lie in the left half-plane.
		Assert.All(p, r => Assert.True(Poly(a, r).Magnitude < 1e-9 && r.Real < 0));
	}

	[Fact]
	public void BadOrderRippleOrStopband()
	{
		// Order 0, ripple 0 and stopband 0 each have their own error code.
		Assert.Equal("error code: 0x06091518", Error("dspl_butter_ap", new TNumber(3), new TNumber(0)));
		Assert.Equal("error code: 0x06091816", Error("dspl_cheby1_ap_zp", new TNumber(0), new TNumber(3)));
		Assert.Equal("error code: 0x06091819", Error("dspl_ellip_ap", new TNumber(1), new TNumber(0), new TNumber(3)));
	}
}
