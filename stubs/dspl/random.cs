// Part of the stand-in for the native DSP library (see array.cs): random numbers, all from one
// generator state that the routines share, MRG32k3a or MT19937 of MathNet.Numerics.
using System;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.Random;

internal static unsafe partial class Module1
{
	public const int RAND_TYPE_MRG32K3A = 1;
	public const int RAND_TYPE_MT19937 = 2;

	/// <summary>MRG32k3a seeded from the clock until randinit chooses.</summary>
	private static Random generator = new Mrg32k3a(Environment.TickCount);

	public static int randinit(int type, int seed)
	{
		if (type == RAND_TYPE_MRG32K3A)
			generator = new Mrg32k3a(seed);
		else if (type == RAND_TYPE_MT19937)
			generator = new MersenneTwister(seed);
		else
			return ERROR_RAND_TYPE;
		return RES_OK;
	}

	/// <summary>n values of next() into x.</summary>
	private static int rand_fill(double* x, int n, Func<double> next)
	{
		if (n < 1)
			return ERROR_SIZE;
		if (x == null)
			return ERROR_PTR;
		for (int i = 0; i < n; i++)
			x[i] = next();
		return RES_OK;
	}

	public static int randu(double* x, int n)
	{
		return rand_fill(x, n, generator.NextDouble);
	}

	public static int randn(double* x, int n, double mu, double sigma)
	{
		return sigma < 0 ? ERROR_RAND_SIGMA : rand_fill(x, n, () => Normal.Sample(generator, mu, sigma));
	}

	/// <summary>Integers from start to stop, both included.</summary>
	public static int randi(double* x, int n, int start, int stop)
	{
		return start > stop ? ERROR_MIN_MAX : rand_fill(x, n, () => generator.Next(start, stop + 1));
	}

	public static int randb(double* x, int n)
	{
		return rand_fill(x, n, () => generator.Next(2));
	}

	public static int randb2(double* x, int n)
	{
		return rand_fill(x, n, () => 2 * generator.Next(2) - 1);
	}
}
