// Part of the stand-in for the native DSP library (see array.cs): the normalized analog lowpass
// prototypes, Butterworth, Chebyshev I and II and elliptic, as zeros and poles and as coefficients.
// The elliptic one uses Jacobi's elliptic functions computed by Landen's transformation.
using System;
using System.Collections.Generic;
using Complex = System.Numerics.Complex;

internal static unsafe partial class Module1
{
	public const int DSPL_FILTER_BUTTER = 0x100;
	public const int DSPL_FILTER_CHEBY1 = 0x200;
	public const int DSPL_FILTER_CHEBY2 = 0x400;
	public const int DSPL_FILTER_ELLIP = 0x800;

	private static double asinh(double x)
	{
		return Math.Log(x + Math.Sqrt(x * x + 1.0));
	}

	/// <summary>The descending Landen moduli of k, down to where they vanish.</summary>
	private static List<double> landen(double k)
	{
		var v = new List<double>();
		while (k > 1e-15 && v.Count < 20)
		{
			k = Math.Pow(k / (1.0 + Math.Sqrt(1.0 - k * k)), 2);
			v.Add(k);
		}
		return v;
	}

	/// <summary>cd(u·K, k) for a cosine, sn(u·K, k) for a sine as w.</summary>
	private static Complex ellip_landen(Complex w, double k)
	{
		var v = landen(k);
		for (int n = v.Count - 1; n >= 0; n--)
			w = (1.0 + v[n]) * w / (1.0 + v[n] * w * w);
		return w;
	}

	private static Complex cde(Complex u, double k)
	{
		return ellip_landen(Complex.Cos(u * Math.PI / 2.0), k);
	}

	private static Complex sne(Complex u, double k)
	{
		return ellip_landen(Complex.Sin(u * Math.PI / 2.0), k);
	}

	/// <summary>The u with sn(u·K, k) = w.</summary>
	private static Complex asne(Complex w, double k)
	{
		var v = landen(k);
		for (int n = 0; n < v.Count; n++)
			w = w / (1.0 + Complex.Sqrt(1.0 - w * w * (n == 0 ? k : v[n - 1]) * (n == 0 ? k : v[n - 1]))) * 2.0 / (1.0 + v[n]);
		return 1.0 - 2.0 / Math.PI * Complex.Acos(w);
	}

	/// <summary>Zeros z, poles p and gain g of H(s) = g·Π(s − z)/Π(s − p) of the chosen approximation.</summary>
	private static int filter_zpk(int type, double rp, double rs, int ord, List<Complex> z, List<Complex> p, out double g)
	{
		g = 1.0;
		if (ord < 1)
			return ERROR_FILTER_ORD;
		if (type != DSPL_FILTER_CHEBY2 && rp <= 0)
			return ERROR_FILTER_RP;
		if ((type == DSPL_FILTER_CHEBY2 || type == DSPL_FILTER_ELLIP) && rs <= 0)
			return ERROR_FILTER_RS;
		double ep = Math.Sqrt(Math.Pow(10.0, rp / 10.0) - 1.0);
		double es = Math.Sqrt(Math.Pow(10.0, rs / 10.0) - 1.0);
		if (type == DSPL_FILTER_ELLIP)
		{
			// The degree equation gives the selectivity k, the stopband edge being at 1/k.
			double k1 = ep / es, k1p = Math.Sqrt(1.0 - k1 * k1), kp = Math.Pow(k1p, ord);
			for (int i = 1; i <= ord / 2; i++)
				kp *= Math.Pow(sne((2.0 * i - 1.0) / ord, k1p).Real, 4);
			double k = Math.Sqrt(1.0 - kp * kp);
			var v0 = -Complex.ImaginaryOne * asne(Complex.ImaginaryOne / ep, k1) / ord;
			for (int i = 1; i <= ord / 2; i++)
			{
				double u = (2.0 * i - 1.0) / ord;
				var zero = Complex.ImaginaryOne / (k * cde(u, k));
				var pole = Complex.ImaginaryOne * cde(u - Complex.ImaginaryOne * v0, k);
				z.Add(zero);
				z.Add(Complex.Conjugate(zero));
				p.Add(pole);
				p.Add(Complex.Conjugate(pole));
			}
			if (ord % 2 == 1)
				p.Add(Complex.ImaginaryOne * sne(Complex.ImaginaryOne * v0, k));
		}
		else
		{
			double mu = asinh(type == DSPL_FILTER_CHEBY2 ? es : 1.0 / ep) / ord;
			for (int i = 0; i < ord; i++)
			{
				double theta = Math.PI * (2 * i + 1) / (2.0 * ord);
				var chebyshev = new Complex(-Math.Sinh(mu) * Math.Sin(theta), Math.Cosh(mu) * Math.Cos(theta));
				if (type == DSPL_FILTER_BUTTER)
					p.Add(Complex.FromPolarCoordinates(Math.Pow(ep, -1.0 / ord), Math.PI / 2.0 + theta));
				else if (type == DSPL_FILTER_CHEBY1)
					p.Add(chebyshev);
				else
				{
					p.Add(1.0 / chebyshev);
					if (2 * i + 1 != ord)
						z.Add(new Complex(0.0, 1.0 / Math.Cos(theta)));
				}
			}
		}
		// H(0) is 1, or 10^(−rp/20) where an even order's passband ripple starts low.
		g = type == DSPL_FILTER_CHEBY1 || type == DSPL_FILTER_ELLIP ? (ord % 2 == 0 ? 1.0 / Math.Sqrt(1.0 + ep * ep) : 1.0) : 1.0;
		foreach (var pole in p)
			g *= (-pole).Magnitude;
		foreach (var zero in z)
			g /= (-zero).Magnitude;
		return RES_OK;
	}

	/// <summary>The coefficients of Π(s − r), in ascending powers of s, into c[0..ord].</summary>
	private static void poly(List<Complex> roots, double gain, int ord, double* c)
	{
		var q = new Complex[ord + 1];
		q[0] = gain;
		foreach (var r in roots)
			for (int i = ord; i >= 0; i--)
				q[i] = (i > 0 ? q[i - 1] : Complex.Zero) - r * q[i];
		for (int i = 0; i <= ord; i++)
			c[i] = q[i].Real;
	}

	/// <summary>b, a of H(s), ord + 1 coefficients each in ascending powers of s.</summary>
	private static int filter_ap(int type, double rp, double rs, int ord, double* b, double* a)
	{
		var z = new List<Complex>();
		var p = new List<Complex>();
		int res = filter_zpk(type, rp, rs, ord, z, p, out double g);
		if (res != RES_OK)
			return res;
		if (b == null || a == null)
			return ERROR_PTR;
		poly(z, g, ord, b);
		poly(p, 1.0, ord, a);
		return RES_OK;
	}

	/// <summary>The zeros of H(s) into z and their count into nz, the poles into p and theirs into np.</summary>
	private static int filter_ap_zp(int type, double rp, double rs, int ord, complex_t* z, int* nz, complex_t* p, int* np)
	{
		var zeros = new List<Complex>();
		var poles = new List<Complex>();
		int res = filter_zpk(type, rp, rs, ord, zeros, poles, out double g);
		if (res != RES_OK)
			return res;
		if (z == null || nz == null || p == null || np == null)
			return ERROR_PTR;
		*nz = zeros.Count;
		*np = poles.Count;
		for (int i = 0; i < zeros.Count; i++)
			z[i] = new complex_t { re = zeros[i].Real, im = zeros[i].Imaginary };
		for (int i = 0; i < poles.Count; i++)
			p[i] = new complex_t { re = poles[i].Real, im = poles[i].Imaginary };
		return RES_OK;
	}

	public static int butter_ap(double rp, int ord, double* b, double* a)
	{
		return filter_ap(DSPL_FILTER_BUTTER, rp, 0.0, ord, b, a);
	}

	public static int cheby1_ap(double rp, int ord, double* b, double* a)
	{
		return filter_ap(DSPL_FILTER_CHEBY1, rp, 0.0, ord, b, a);
	}

	public static int cheby2_ap(double rs, int ord, double* b, double* a)
	{
		return filter_ap(DSPL_FILTER_CHEBY2, 0.0, rs, ord, b, a);
	}

	public static int ellip_ap(double rp, double rs, int ord, double* b, double* a)
	{
		return filter_ap(DSPL_FILTER_ELLIP, rp, rs, ord, b, a);
	}

	public static int butter_ap_zp(double rp, int ord, complex_t* z, int* nz, complex_t* p, int* np)
	{
		return filter_ap_zp(DSPL_FILTER_BUTTER, rp, 0.0, ord, z, nz, p, np);
	}

	public static int cheby1_ap_zp(double rp, int ord, complex_t* z, int* nz, complex_t* p, int* np)
	{
		return filter_ap_zp(DSPL_FILTER_CHEBY1, rp, 0.0, ord, z, nz, p, np);
	}

	public static int cheby2_ap_zp(double rs, int ord, complex_t* z, int* nz, complex_t* p, int* np)
	{
		return filter_ap_zp(DSPL_FILTER_CHEBY2, 0.0, rs, ord, z, nz, p, np);
	}

	public static int ellip_ap_zp(double rp, double rs, int ord, complex_t* z, int* nz, complex_t* p, int* np)
	{
		return filter_ap_zp(DSPL_FILTER_ELLIP, rp, rs, ord, z, nz, p, np);
	}
}
