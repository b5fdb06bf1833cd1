// Part of the stand-in for the native DSP library (see array.cs): Fourier transforms, spectra,
// Goertzel's recursion, convolution and Fourier series.
using System;
using MathNet.Numerics.IntegralTransforms;
using Complex = System.Numerics.Complex;

internal static unsafe partial class Module1
{
	public const int DSPL_FLAG_LOGMAG = 2;
	public const int DSPL_FLAG_FFT_SHIFT = 8;

	/// <summary>x as complex values with zero imaginary parts; null for null.</summary>
	private static complex_t[] real_to_cmplx(double* x, int n)
	{
		if (x == null || n < 1)
			return null;
		var c = new complex_t[n];
		for (int i = 0; i < n; i++)
			c[i].re = x[i];
		return c;
	}

	/// <summary>y[k] = Σm x[m]·e^(∓j2πkm/n), the inverse scaled by 1/n.</summary>
	private static int dft_dir(complex_t* x, int n, complex_t* y, bool inverse)
	{
		if (n < 1)
			return ERROR_SIZE;
		if (x == null || y == null)
			return ERROR_PTR;
		double sign = inverse ? 1.0 : -1.0;
		for (int k = 0; k < n; k++)
		{
			var sum = Complex.Zero;
			for (int m = 0; m < n; m++)
				sum += new Complex(x[m].re, x[m].im) * Complex.FromPolarCoordinates(1.0, sign * 2.0 * Math.PI * ((long)k * m % n) / n);
			if (inverse)
				sum /= n;
			y[k].re = sum.Real;
			y[k].im = sum.Imaginary;
		}
		return RES_OK;
	}

	public static int dft(double* x, int n, complex_t* y)
	{
		fixed (complex_t* c = real_to_cmplx(x, n))
			return dft_dir(c, n, y, false);
	}

	public static int dft_cmplx(complex_t* x, int n, complex_t* y)
	{
		return dft_dir(x, n, y, false);
	}

	public static int idft_cmplx(complex_t* x, int n, complex_t* y)
	{
		return dft_dir(x, n, y, true);
	}

	/// <summary>The same as dft_dir, by MathNet's FFT, which takes any length.</summary>
	private static int fft_dir(complex_t* x, int n, complex_t* y, bool inverse)
	{
		if (n < 1)
			return ERROR_SIZE;
		if (x == null || y == null)
			return ERROR_PTR;
		var buf = new Complex[n];
		for (int i = 0; i < n; i++)
			buf[i] = new Complex(x[i].re, x[i].im);
		if (inverse)
			Fourier.Inverse(buf, FourierOptions.Matlab);
		else
			Fourier.Forward(buf, FourierOptions.Matlab);
		for (int i = 0; i < n; i++)
		{
			y[i].re = buf[i].Real;
			y[i].im = buf[i].Imaginary;
		}
		return RES_OK;
	}

	public static int fft(double* x, int n, complex_t* y)
	{
		fixed (complex_t* c = real_to_cmplx(x, n))
			return fft_dir(c, n, y, false);
	}

	public static int fft_cmplx(complex_t* x, int n, complex_t* y)
	{
		return fft_dir(x, n, y, false);
	}

	public static int ifft_cmplx(complex_t* x, int n, complex_t* y)
	{
		return fft_dir(x, n, y, true);
	}

	/// <summary>mag[k] = |X[k]| (10·log10|X[k]|² with LOGMAG) at freq[k] = k·fs/n, zero frequency in the middle with FFT_SHIFT.</summary>
	public static int fft_mag(double* x, int n, double fs, int flag, double* mag, double* freq)
	{
		if (mag == null || freq == null)
			return ERROR_PTR;
		var X = new complex_t[n];
		int res;
		fixed (complex_t* y = X)
			res = fft(x, n, y);
		if (res != RES_OK)
			return res;
		bool shift = (flag & DSPL_FLAG_FFT_SHIFT) != 0;
		for (int k = 0; k < n; k++)
		{
			complex_t v = X[shift ? (k + (n + 1) / 2) % n : k];
			double p = v.re * v.re + v.im * v.im;
			mag[k] = (flag & DSPL_FLAG_LOGMAG) != 0 ? 10.0 * Math.Log10(p) : Math.Sqrt(p);
			freq[k] = (shift ? k - n / 2 : k) * fs / n;
		}
		return RES_OK;
	}

	/// <summary>y[i] = X[ind[i]] by Goertzel's recursion s[m] = x[m] + 2cos(w)·s[m−1] − s[m−2], X = e^(jw)·s[n−1] − s[n−2].</summary>
	public static int goertzel_cmplx(complex_t* x, int n, double* ind, int k, complex_t* y)
	{
		if (n < 1 || k < 1)
			return ERROR_SIZE;
		if (x == null || ind == null || y == null)
			return ERROR_PTR;
		for (int i = 0; i < k; i++)
		{
			double w = 2.0 * Math.PI * ind[i] / n;
			Complex s1 = Complex.Zero, s2 = Complex.Zero;
			for (int m = 0; m < n; m++)
			{
				var s0 = new Complex(x[m].re, x[m].im) + 2.0 * Math.Cos(w) * s1 - s2;
				s2 = s1;
				s1 = s0;
			}
			var X = Complex.FromPolarCoordinates(1.0, w) * s1 - s2;
			y[i].re = X.Real;
			y[i].im = X.Imaginary;
		}
		return RES_OK;
	}

	public static int goertzel(double* x, int n, double* ind, int k, complex_t* y)
	{
		fixed (complex_t* c = real_to_cmplx(x, n))
			return goertzel_cmplx(c, n, ind, k, y);
	}

	/// <summary>c[k] = Σi a[i]·b[k−i], na + nb − 1 values.</summary>
	public static int conv_cmplx(complex_t* a, int na, complex_t* b, int nb, complex_t* c)
	{
		if (na < 1 || nb < 1)
			return ERROR_SIZE;
		if (a == null || b == null || c == null)
			return ERROR_PTR;
		for (int k = 0; k < na + nb - 1; k++)
			c[k] = new complex_t();
		for (int i = 0; i < na; i++)
			for (int j = 0; j < nb; j++)
			{
				c[i + j].re += a[i].re * b[j].re - a[i].im * b[j].im;
				c[i + j].im += a[i].re * b[j].im + a[i].im * b[j].re;
			}
		return RES_OK;
	}

	/// <summary>w[k] = 2π(k − floor(nw/2))/T, s[k] = (1/T)·Σi x[i]·e^(−j·w[k]·t[i])·dt over one period T.</summary>
	public static int fourier_series_dec(double* t, double* x, int n, double T, int nw, double* w, complex_t* s)
	{
		if (n < 1 || nw < 1)
			return ERROR_SIZE;
		if (t == null || x == null || w == null || s == null)
			return ERROR_PTR;
		double dt = n > 1 ? t[1] - t[0] : T;
		for (int k = 0; k < nw; k++)
		{
			w[k] = 2.0 * Math.PI * (k - nw / 2) / T;
			var sum = Complex.Zero;
			for (int i = 0; i < n; i++)
				sum += x[i] * Complex.FromPolarCoordinates(1.0, -w[k] * t[i]);
			s[k].re = sum.Real * dt / T;
			s[k].im = sum.Imaginary * dt / T;
		}
		return RES_OK;
	}

	/// <summary>y[i] = Σk s[k]·e^(j·w[k]·t[i]).</summary>
	public static int fourier_series_rec(double* w, complex_t* s, int nw, double* t, int nt, complex_t* y)
	{
		if (nw < 1 || nt < 1)
			return ERROR_SIZE;
		if (w == null || s == null || t == null || y == null)
			return ERROR_PTR;
		for (int i = 0; i < nt; i++)
		{
			var sum = Complex.Zero;
			for (int k = 0; k < nw; k++)
				sum += new Complex(s[k].re, s[k].im) * Complex.FromPolarCoordinates(1.0, w[k] * t[i]);
			y[i].re = sum.Real;
			y[i].im = sum.Imaginary;
		}
		return RES_OK;
	}
}
