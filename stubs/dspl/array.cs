// Stand-in for the native DSP library that was linked into the plug-in, which no registry serves:
// a small replacement, compiled into the plug-in as part of Module1, holding only the routines that
// the worksheet functions call. Each computes its result for real and returns RES_OK or an error
// code. This file: the error codes and the array routines.
using System;

internal static unsafe partial class Module1
{
	public const int RES_OK = 0;
	public const int ERROR_PTR = 0x16201800;
	public const int ERROR_SIZE = 0x19092605;
	public const int ERROR_MIN_MAX = 0x13091413;
	public const int ERROR_NEGATIVE = 0x14050701;
	public const int ERROR_FILTER_ORD = 0x06091518;
	public const int ERROR_FILTER_TYPE = 0x06092025;
	public const int ERROR_FILTER_RP = 0x06091816;
	public const int ERROR_FILTER_RS = 0x06091819;
	public const int ERROR_WIN_TYPE = 0x23092025;
	public const int ERROR_RAND_SIGMA = 0x18011909;
	public const int ERROR_RAND_TYPE = 0x18012009;
	public const int ERROR_SYM_TYPE = 0x19251320;

	public const int DSPL_SYMMETRIC = 0;
	public const int DSPL_PERIODIC = 1;

	public static int ones(double* x, int n)
	{
		if (n < 1)
			return ERROR_SIZE;
		if (x == null)
			return ERROR_PTR;
		for (int i = 0; i < n; i++)
			x[i] = 1.0;
		return RES_OK;
	}

	/// <summary>The na bytes at a, then the nb bytes at b, into c.</summary>
	public static int concat(void* a, uint na, void* b, uint nb, void* c)
	{
		if (a == null || b == null || c == null)
			return ERROR_PTR;
		Buffer.MemoryCopy(a, c, na, na);
		Buffer.MemoryCopy(b, (byte*)c + na, nb, nb);
		return RES_OK;
	}

	public static int flipip_cmplx(complex_t* x, int n)
	{
		if (n < 1)
			return ERROR_SIZE;
		if (x == null)
			return ERROR_PTR;
		for (int i = 0, j = n - 1; i < j; i++, j--)
		{
			complex_t t = x[i];
			x[i] = x[j];
			x[j] = t;
		}
		return RES_OK;
	}

	/// <summary>y[k] = x[(k + ceil(n/2)) mod n]: zero frequency moves to the middle.</summary>
	public static int fft_shift(double* x, int n, double* y)
	{
		if (n < 1)
			return ERROR_SIZE;
		if (x == null || y == null)
			return ERROR_PTR;
		int half = (n + 1) / 2;
		for (int k = 0; k < n; k++)
			y[k] = x[(k + half) % n];
		return RES_OK;
	}

	public static int array_scale_lin(double* x, int n, double xmin, double xmax, double ymin, double ymax, double* y)
	{
		if (n < 1)
			return ERROR_SIZE;
		if (x == null || y == null)
			return ERROR_PTR;
		if (xmin == xmax)
			return ERROR_MIN_MAX;
		double k = (ymax - ymin) / (xmax - xmin);
		for (int i = 0; i < n; i++)
			y[i] = ymin + (x[i] - xmin) * k;
		return RES_OK;
	}

	/// <summary>n points from x0 by equal steps: to x1 when symmetric, one step short when periodic.</summary>
	public static int linspace(double x0, double x1, int n, int type, double* x)
	{
		if (n < 1)
			return ERROR_SIZE;
		if (x == null)
			return ERROR_PTR;
		double step;
		if (type == DSPL_SYMMETRIC)
			step = n > 1 ? (x1 - x0) / (n - 1) : 0.0;
		else if (type == DSPL_PERIODIC)
			step = (x1 - x0) / n;
		else
			return ERROR_SYM_TYPE;
		for (int i = 0; i < n; i++)
			x[i] = x0 + i * step;
		return RES_OK;
	}

	public static int logspace(double x0, double x1, int n, int type, double* x)
	{
		int res = linspace(x0, x1, n, type, x);
		if (res != RES_OK)
			return res;
		for (int i = 0; i < n; i++)
			x[i] = Math.Pow(10.0, x[i]);
		return RES_OK;
	}

	/// <summary>x[0], x[d], x[2d], ...: ceil(n/d) values into y, their count into cnt.</summary>
	public static int decimate(double* x, int n, int d, double* y, int* cnt)
	{
		if (n < 1 || d < 1)
			return ERROR_SIZE;
		if (x == null || y == null)
			return ERROR_PTR;
		int k = 0;
		for (int i = 0; i < n; i += d)
			y[k++] = x[i];
		*cnt = k;
		return RES_OK;
	}
}
