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

		public virtual TermInfo GetTermInfo(string lang)
		{
			if (Info.ArgsCount == 2)
			{
				return new TermInfo(Info.Text, TermType.Function, "dspl_fft_mag(x, fs): [mag; freq], the DFT magnitude of real vector x sampled at rate fs",
					ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber));
			}
			return new TermInfo(Info.Text, TermType.Function, "dspl_fft_mag(x, fs, flag): [mag; freq], the DFT magnitude of real vector x sampled at rate fs; flag 2 log magnitude, 8 zero frequency in the middle",
				ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.RealNumber));
		}

		public static int[] Arguments = new int[]
		{
			2,
			3
		};
	}
}
