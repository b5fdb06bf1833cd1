using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers dspl_fft_mag for two or three arguments. Evaluation is not defined in this class.
	/// </summary>
	public class dspl_fft_mag : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fft_mag(int childCount)
		{
			this.Info = new Term("dspl_fft_mag", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public static int[] Arguments = new int[]
		{
			2,
			3
		};
	}
}
