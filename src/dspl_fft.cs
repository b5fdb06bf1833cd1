using SMath.Manager;
using SMath.Math;

namespace DSPLibrary
{
	/// <summary>
	/// Registers the name dspl_fft with one argument. There is no NumericEvaluation here, so
	/// evaluation rests on the interface's default.
	/// </summary>
	public class dspl_fft : IFunction
	{
		public virtual Term Info
		{
			get;

			set;
		}

		public dspl_fft(int childCount)
		{
			this.Info = new Term("dspl_fft", TermType.Function, childCount);
		}

		public virtual bool TryEvaluateExpression(Entry value, Store context, ref Entry result)
		{
			return false;
		}

		public virtual TermInfo GetTermInfo(string lang)
		{
			return new TermInfo(Info.Text, TermType.Function, "dspl_fft(x): fast DFT of real vector x of any length",
				ArgumentConverter.Convert(ArgumentSections.Matrix));
		}

		public static int[] Arguments = new int[]
		{
			1
		};
	}
}
