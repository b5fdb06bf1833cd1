using System;
using System.Runtime.InteropServices;
using SMath.Math.Numeric;

/// <summary>A complex value as the DSP routines store it: the real part, then the imaginary part.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct complex_t
{
	public double re;
	public double im;
}

/// <summary>
/// Glue between the worksheet functions and the DSP routines: unmanaged buffers and the
/// conversions between them and worksheet matrices. The routines are the rest of this class.
/// </summary>
internal static unsafe partial class Module1
{
	/// <summary>Null when the memory cannot be had, as the C allocator does.</summary>
	public static void* malloc(uint size)
	{
		try
		{
			return Marshal.AllocHGlobal((IntPtr)(long)size).ToPointer();
		}
		catch (OutOfMemoryException)
		{
			return null;
		}
	}

	public static void free(void* ptr)
	{
		Marshal.FreeHGlobal((IntPtr)ptr);
	}

	public static void* mem_alloc(uint size)
	{
		return malloc(size);
	}

	public static void mem_free(void* ptr)
	{
		free(ptr);
	}

	public static TMatrix VecToMat(double* x, int n)
	{
		var unit = new TNumber[n, 1];
		for (int i = 0; i < n; i++)
		{
			unit[i, 0] = new TNumber(x[i]);
		}
		return new TMatrix(unit);
	}

	public static TMatrix VecToMat(complex_t* x, int n)
	{
		var unit = new TNumber[n, 1];
		for (int i = 0; i < n; i++)
		{
			unit[i, 0] = new TNumber(x[i].re, x[i].im);
		}
		return new TMatrix(unit);
	}

	/// <summary>The elements row by row; null for null, which the routines refuse.</summary>
	public static double* MatToDoubleVecAlloc(TMatrix matrix)
	{
		if (matrix == null)
		{
			return null;
		}
		var x = (double*)malloc((uint)(sizeof(double) * matrix.unit.Length));
		int i = 0;
		foreach (TNumber item in matrix.unit)
		{
			x[i++] = item.obj.ToDouble();
		}
		return x;
	}

	public static complex_t* MatToComplexVecAlloc(TMatrix matrix)
	{
		var x = (complex_t*)malloc((uint)(sizeof(complex_t) * matrix.unit.Length));
		int i = 0;
		foreach (TNumber item in matrix.unit)
		{
			var number = (TComplex)item.obj;
			x[i].re = number.Re;
			x[i++].im = number.Im;
		}
		return x;
	}
}
