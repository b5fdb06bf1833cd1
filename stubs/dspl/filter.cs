// Part of the stand-in for the native DSP library (see array.cs): digital filtering, frequency
// responses and delays, IIR design from the analog prototypes, FIR design by windows.
using System;
using System.Collections.Generic;
using MathNet.Numerics;
using Complex = System.Numerics.Complex;

internal static unsafe partial class Module1
{
	public const int ERROR_DIV_ZERO = 0x04092226;
	public const int DSPL_FLAG_ANALOG = 1;
	public const int DSPL_FLAG_UNWRAP = 4;
	public const int DSPL_FILTER_LPF = 1;
	public const int DSPL_FILTER_HPF = 2;
	public const int DSPL_FILTER_BPASS = 4;
	public const int DSPL_FILTER_BSTOP = 8;

	/// <summary>y[n] = (Σk b[k]·x[n−k] − Σk≥1 a[k]·y[n−k]) / a[0], from rest.</summary>
	public static int filter_iir(double* b, double* a, int ord, double* x, int n, double* y)
	{
		if (ord < 0 || n < 1)
			return ERROR_SIZE;
		if (b == null || a == null || x == null || y == null)
			return ERROR_PTR;
		if (a[0] == 0.0)
			return ERROR_DIV_ZERO;
		for (int i = 0; i < n; i++)
		{
			double sum = 0.0;
			for (int k = 0; k <= ord && k <= i; k++)
				sum += b[k] * x[i - k] - (k > 0 ? a[k] * y[i - k] : 0.0);
			y[i] = sum / a[0];
		}
		return RES_OK;
	}

	/// <summary>Σ c[k]·x^k, or its derivative Σ k·c[k]·x^(k−1).</summary>
	private static Complex pval(double* c, int ord, Complex x, bool derivative)
	{
		var sum = Complex.Zero;
		for (int k = ord; k >= (derivative ? 1 : 0); k--)
			sum = sum * x + (derivative ? k : 1) * c[k];
		return sum;
	}

	/// <summary>H at frequency w, of s = jw for an analog filter, else of z^−1 = e^(−jw); its group delay into tau.</summary>
	private static Complex resp(double* b, double* a, int ord, double w, bool analog, out double tau)
	{
		var x = analog ? new Complex(0.0, w) : Complex.FromPolarCoordinates(1.0, -w);
		Complex B = pval(b, ord, x, false), A = pval(a, ord, x, false);
		var dx = analog ? Complex.ImaginaryOne : -Complex.ImaginaryOne * x;
		tau = -((pval(b, ord, x, true) / B - pval(a, ord, x, true) / A) * dx).Imaginary;
		return B / A;
	}

	private static int freq_resp(double* b, double* a, int ord, double* w, int n, bool analog, complex_t* h)
	{
		if (ord < 0 || n < 1)
			return ERROR_SIZE;
		if (b == null || a == null || w == null || h == null)
			return ERROR_PTR;
		for (int i = 0; i < n; i++)
		{
			var H = resp(b, a, ord, w[i], analog, out double tau);
			h[i] = new complex_t { re = H.Real, im = H.Imaginary };
		}
		return RES_OK;
	}

	public static int freqs(double* b, double* a, int ord, double* w, int n, complex_t* h)
	{
		return freq_resp(b, a, ord, w, n, true, h);
	}

	public static int freqz(double* b, double* a, int ord, double* w, int n, complex_t* h)
	{
		return freq_resp(b, a, ord, w, n, false, h);
	}

	/// <summary>|H| (10·log10|H|² with LOGMAG), arg H (unwrapped along w with UNWRAP) and the group delay; null outputs are skipped.</summary>
	public static int filter_freq_resp(double* b, double* a, int ord, double* w, int n, int flag, double* mag, double* phi, double* tau)
	{
		if (ord < 0 || n < 1)
			return ERROR_SIZE;
		if (b == null || a == null || w == null)
			return ERROR_PTR;
		double prev = 0.0;
		for (int i = 0; i < n; i++)
		{
			var H = resp(b, a, ord, w[i], (flag & DSPL_FLAG_ANALOG) != 0, out double t);
			double p = H.Phase;
			if ((flag & DSPL_FLAG_UNWRAP) != 0 && i > 0)
				p -= 2.0 * Math.PI * Math.Round((p - prev) / (2.0 * Math.PI));
			prev = p;
			if (mag != null)
				mag[i] = (flag & DSPL_FLAG_LOGMAG) != 0 ? 10.0 * Math.Log10(H.Magnitude * H.Magnitude) : H.Magnitude;
			if (phi != null)
				phi[i] = p;
			if (tau != null)
				tau[i] = t;
		}
		return RES_OK;
	}

	public static int group_delay(double* b, double* a, int ord, int flag, double* w, int n, double* tau)
	{
		return tau == null ? ERROR_PTR : filter_freq_resp(b, a, ord, w, n, flag & DSPL_FLAG_ANALOG, null, null, tau);
	}

	/// <summary>−φ(w)/w of the unwrapped phase.</summary>
	public static int phase_delay(double* b, double* a, int ord, int flag, double* w, int n, double* tau)
	{
		int res = tau == null ? ERROR_PTR : filter_freq_resp(b, a, ord, w, n, (flag & DSPL_FLAG_ANALOG) | DSPL_FLAG_UNWRAP, null, tau, null);
		for (int i = 0; res == RES_OK && i < n; i++)
			tau[i] = -tau[i] / w[i];
		return res;
	}

	/// <summary>
	/// b, a in powers of z^−1 of a digital filter: the analog prototype, moved to the band with the
	/// edges prewarped to tan(π·w/2), then through the bilinear transform s = (1 − z^−1)/(1 + z^−1).
	/// </summary>
	public static int iir(double rp, double rs, int ord, double w0, double w1, int type, double* b, double* a)
	{
		int band = type & 0xF, approx = type & 0xF00;
		if (type != (band | approx) || (band & (band - 1)) != 0 || (approx & (approx - 1)) != 0 || band == 0 || approx == 0)
			return ERROR_FILTER_TYPE;
		var z = new List<Complex>();
		var p = new List<Complex>();
		int res = filter_zpk(approx, rp, rs, ord, z, p, out double g);
		if (res != RES_OK)
			return res;
		if (b == null || a == null)
			return ERROR_PTR;
		double W0 = Math.Tan(Math.PI * w0 / 2.0), W1 = Math.Tan(Math.PI * w1 / 2.0), B = W1 - W0;
		List<Complex> move(List<Complex> roots)
		{
			var moved = new List<Complex>();
			foreach (var r in roots)
			{
				if (band == DSPL_FILTER_LPF || band == DSPL_FILTER_HPF)
				{
					moved.Add(band == DSPL_FILTER_LPF ? r * W0 : W0 / r);
					continue;
				}
				// Roots of s² − r·B·s + W0·W1 (band pass) or of r·s² − B·s + r·W0·W1 (band stop).
				var c = band == DSPL_FILTER_BPASS ? r * B / 2.0 : B / (2.0 * r);
				moved.Add(c + Complex.Sqrt(c * c - W0 * W1));
				moved.Add(c - Complex.Sqrt(c * c - W0 * W1));
			}
			return moved;
		}
		var zeros = move(z);
		var poles = move(p);
		Complex k = g;
		if (band == DSPL_FILTER_LPF || band == DSPL_FILTER_BPASS)
			k *= Math.Pow(band == DSPL_FILTER_LPF ? W0 : B, p.Count - z.Count);
		else
		{
			z.ForEach(r => k *= -r);
			p.ForEach(r => k /= -r);
		}
		// The zeros at infinity land at 0 for HPF and BPASS, at ±j·sqrt(W0·W1) for BSTOP.
		for (int i = z.Count; i < p.Count; i++)
		{
			if (band == DSPL_FILTER_BSTOP)
			{
				zeros.Add(new Complex(0.0, Math.Sqrt(W0 * W1)));
				zeros.Add(new Complex(0.0, -Math.Sqrt(W0 * W1)));
			}
			else if (band != DSPL_FILTER_LPF)
				zeros.Add(Complex.Zero);
		}
		for (int i = 0; i < zeros.Count; i++)
		{
			k *= 1.0 - zeros[i];
			zeros[i] = (1.0 + zeros[i]) / (1.0 - zeros[i]);
		}
		for (int i = 0; i < poles.Count; i++)
		{
			k /= 1.0 - poles[i];
			poles[i] = (1.0 + poles[i]) / (1.0 - poles[i]);
		}
		int N = poles.Count;
		while (zeros.Count < N)
			zeros.Add(-1.0);
		// Π(z − r) in ascending powers of z, reversed, is Π(1 − r·z^−1) in ascending powers of z^−1.
		poly(zeros, k.Real, N, b);
		poly(poles, 1.0, N, a);
		for (int i = 0, j = N; i < j; i++, j--)
		{
			double t = b[i];
			b[i] = b[j];
			b[j] = t;
			t = a[i];
			a[i] = a[j];
			a[j] = t;
		}
		return RES_OK;
	}

	public const int DSPL_WIN_PERIODIC = 0x1;
	public const int DSPL_WIN_BARTLETT = 0x4;
	public const int DSPL_WIN_BARTLETT_HANN = 0x8;
	public const int DSPL_WIN_BLACKMAN = 0x10;
	public const int DSPL_WIN_BLACKMAN_HARRIS = 0x40;
	public const int DSPL_WIN_BLACKMAN_NUTTALL = 0x80;
	public const int DSPL_WIN_FLAT_TOP = 0x100;
	public const int DSPL_WIN_GAUSSIAN = 0x400;
	public const int DSPL_WIN_HAMMING = 0x800;
	public const int DSPL_WIN_HANN = 0x1000;
	public const int DSPL_WIN_LANCZOS = 0x4000;
	public const int DSPL_WIN_NUTTALL = 0x8000;
	public const int DSPL_WIN_RECT = 0x10000;
	public const int DSPL_WIN_COS = 0x40000;
	public const int DSPL_WIN_CHEBY = 0x80000;
	public const int DSPL_WIN_KAISER = 0x100000;

	/// <summary>
	/// A window of n points of the type, symmetric, or periodic (the first n of n + 1) with PERIODIC;
	/// param is the Gaussian's σ, the Kaiser β or the Chebyshev side-lobe level in dB.
	/// </summary>
	public static int window(double* w, int n, int win_type, double param)
	{
		if (n < 1)
			return ERROR_SIZE;
		if (w == null)
			return ERROR_PTR;
		int m = (win_type & DSPL_WIN_PERIODIC) != 0 ? n + 1 : n;
		double[] v;
		switch (win_type & ~DSPL_WIN_PERIODIC)
		{
			case DSPL_WIN_BARTLETT: v = Window.Bartlett(m); break;
			case DSPL_WIN_BARTLETT_HANN: v = Window.BartlettHann(m); break;
			case DSPL_WIN_BLACKMAN: v = Window.Blackman(m); break;
			case DSPL_WIN_BLACKMAN_HARRIS: v = Window.BlackmanHarris(m); break;
			case DSPL_WIN_BLACKMAN_NUTTALL: v = Window.BlackmanNuttall(m); break;
			case DSPL_WIN_FLAT_TOP: v = Window.FlatTop(m); break;
			case DSPL_WIN_GAUSSIAN: v = Window.Gauss(m, param); break;
			case DSPL_WIN_HAMMING: v = Window.Hamming(m); break;
			case DSPL_WIN_HANN: v = Window.Hann(m); break;
			case DSPL_WIN_LANCZOS: v = Window.Lanczos(m); break;
			case DSPL_WIN_NUTTALL: v = Window.Nuttall(m); break;
			case DSPL_WIN_RECT: v = Window.Dirichlet(m); break;
			case DSPL_WIN_COS: v = Window.Cosine(m); break;
			case DSPL_WIN_KAISER:
				v = new double[m];
				for (int i = 0; i < m; i++)
				{
					double x = m > 1 ? 2.0 * i / (m - 1) - 1.0 : 0.0;
					v[i] = SpecialFunctions.BesselI0(param * Math.Sqrt(1.0 - x * x)) / SpecialFunctions.BesselI0(param);
				}
				break;
			case DSPL_WIN_CHEBY:
				// Dolph-Chebyshev: the inverse DFT of T_(m−1)(x0·cos(πk/m)), scaled to a peak of 1.
				v = new double[m];
				double r = Math.Pow(10.0, param / 20.0), x0 = Math.Cosh(Math.Log(r + Math.Sqrt(r * r - 1.0)) / Math.Max(m - 1, 1));
				for (int k = 0; k < m; k++)
				{
					double x = x0 * Math.Cos(Math.PI * k / m);
					double T = Math.Abs(x) <= 1.0 ? Math.Cos((m - 1) * Math.Acos(x))
						: Math.Pow(Math.Sign(x), m - 1) * Math.Cosh((m - 1) * Math.Log(Math.Abs(x) + Math.Sqrt(x * x - 1.0)));
					for (int i = 0; i < m; i++)
						v[i] += T * Math.Cos(2.0 * Math.PI * k * (i - (m - 1) / 2.0) / m);
				}
				double peak = v[m / 2];
				for (int i = 0; i < m; i++)
					v[i] /= peak;
				break;
			default:
				return ERROR_WIN_TYPE;
		}
		for (int i = 0; i < n; i++)
			w[i] = v[i];
		return RES_OK;
	}

	/// <summary>ord + 1 taps: the ideal response of the band times the window; HPF and BSTOP need an even ord.</summary>
	public static int fir_linphase(int ord, double w0, double w1, int filter_type, int win_type, double win_param, double* h)
	{
		if (ord < 1 || ((filter_type == DSPL_FILTER_HPF || filter_type == DSPL_FILTER_BSTOP) && ord % 2 != 0))
			return ERROR_FILTER_ORD;
		if (filter_type != DSPL_FILTER_LPF && filter_type != DSPL_FILTER_HPF && filter_type != DSPL_FILTER_BPASS && filter_type != DSPL_FILTER_BSTOP)
			return ERROR_FILTER_TYPE;
		int res = window(h, ord + 1, win_type, win_param);
		// An ideal lowpass cut at wc, delayed by ord/2: wc·sinc(wc·(i − ord/2)).
		double lowpass(double wc, int i)
		{
			double t = i - ord / 2.0;
			return t == 0.0 ? wc : Math.Sin(Math.PI * wc * t) / (Math.PI * t);
		}
		for (int i = 0; res == RES_OK && i <= ord; i++)
		{
			double ideal = filter_type == DSPL_FILTER_LPF || filter_type == DSPL_FILTER_HPF ? lowpass(w0, i) : lowpass(w1, i) - lowpass(w0, i);
			if (filter_type == DSPL_FILTER_HPF || filter_type == DSPL_FILTER_BSTOP)
				ideal = (2 * i == ord ? 1.0 : 0.0) - ideal;
			h[i] *= ideal;
		}
		return res;
	}

	public static int bessel_i0(double* x, int n, double* y)
	{
		if (n < 1)
			return ERROR_SIZE;
		if (x == null || y == null)
			return ERROR_PTR;
		for (int i = 0; i < n; i++)
			y[i] = SpecialFunctions.BesselI0(x[i]);
		return RES_OK;
	}
}
