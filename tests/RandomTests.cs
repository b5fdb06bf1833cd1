/*
 * Tests the random functions by reproducibility and ranges rather than exact values, since they
 * come from a seeded generator.
 */
using System;
using System.Linq;
using SMath.Math.Numeric;
using Xunit;
using static Host;

public class RandomTests
{
	private static double[] Rand(string name, params double[] args)
	{
		return Re(Eval(name, args.Select(x => new TNumber(x)).ToArray()));
	}

	[Fact]
	public void RandinitRepeatsTheNumbersOfEachGenerator()
	{
		// randinit returns its seed; reseeding type 2 with 7 must repeat the sequence, and type 1
		// with the same seed must not.
		Assert.Equal(7.0, Eval("dspl_randinit", new TNumber(2), new TNumber(7)).obj.ToDouble());
		var first = Rand("dspl_randu", 5);
		Eval("dspl_randinit", new TNumber(2), new TNumber(7));
		Assert.Equal(first, Rand("dspl_randu", 5));
		Eval("dspl_randinit", new TNumber(1), new TNumber(7));
		Assert.NotEqual(first, Rand("dspl_randu", 5));
		// Uniform values lie in [0, 1).
		Assert.All(first, x => Assert.InRange(x, 0, 1 - 1e-16));
		Assert.Equal("error code: 0x18012009", Error("dspl_randinit", new TNumber(3), new TNumber(7)));
	}

	[Fact]
	public void RandnHasTheMeanAndDeviation()
	{
		var x = Rand("dspl_randn", 10000, 3, 2);
		Assert.InRange(x.Average(), 2.9, 3.1);
		// Root mean square about the known mean 3, so the deviation 2 is checked directly.
		Assert.InRange(Math.Sqrt(x.Select(v => (v - 3) * (v - 3)).Average()), 1.9, 2.1);
		Assert.Equal("error code: 0x18011909", Error("dspl_randn", new TNumber(3), new TNumber(0), new TNumber(-1)));
	}

	[Fact]
	public void IntegersAndBits()
	{
		// Both −2 and 2 must appear over 1000 draws, so stop is included.
		Assert.Equal(new[] { -2.0, -1, 0, 1, 2 }, Rand("dspl_randi", 1000, -2, 2).Distinct().OrderBy(v => v));
		Assert.Equal(new[] { 0.0, 1 }, Rand("dspl_randb", 100).Distinct().OrderBy(v => v));
		Assert.Equal(new[] { -1.0, 1 }, Rand("dspl_randb2", 100).Distinct().OrderBy(v => v));
		Assert.Equal("error code: 0x19092605", Error("dspl_randu", new TNumber(0)));
	}
}
