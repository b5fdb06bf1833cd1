using System;
using SMath.Manager;
using SMath.Math.Symbolic;
using SMath.Math.Numeric;


namespace DSPLibrary {
   /// <summary>
   /// Generate a window of length N.
   /// </summary>
   /// <order>50</order>
   /// <arguments>2,3</arguments>
   /// <syntax>
   /// window(N)
   /// window(N, windowname)
   /// </syntax>
   /// <remarks>
   /// Generate a window of length N with a specified shape.
   /// Default window shape is Blackman.
   /// Value of N can be supplied as a matrix or a scalar value.
   /// N takes precedence over a size of supplied matrix, so if size of 
   /// the matrix is larger than N, only N elements of the matrix will be used.
   /// 
   /// Supported window shapes are 
   /// blackman
   /// blackman_harris
   /// boxcar
   /// flat
   /// hamming      
   /// hann
   /// nutall
   /// nutall3
   /// nutall3a
   /// nutall3b
   /// nutall4
   /// nutall4a
   /// </remarks>
   public partial class dspl_window : IFunction {
      /// <summary>Return best suitable arguments.</summary>
      public static int[] Arguments = new int[] { 2, 3 };

      /// <summary>
      /// Null only until the constructor assigns it through the Info setter.
      /// </summary>
      Term _info = null;
      /// <summary>Information about this class (IPiece interface).</summary>
      public virtual Term Info {
         get { return _info; }
         set { _info = value; }
      }

      /// <summary>Constructor</summary>
      public dspl_window(int childCount) {
         // childCount becomes this term's argument count. Arguments lists two and three as the
         // accepted counts.
         Info = new Term("dspl_window", TermType.Function, childCount);
      }
      /// <summary>
      /// U1 marshals the bool as one byte, matching the interface declaration.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public virtual bool TryEvaluateExpression(SMath.Manager.Entry value, SMath.Math.Store context, ref SMath.Manager.Entry result) {
         // Returns false for every input, so result keeps the value passed in.
         return false;
      }

      /// <summary>Name, description and arguments shown by the host.</summary>
      public virtual TermInfo GetTermInfo(string lang) {
         if (Info.ArgsCount == 2)
            return new TermInfo(Info.Text, TermType.Function, "dspl_window(x, N): a Blackman window of length N applied to matrix or scalar x",
               ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber));
         return new TermInfo(Info.Text, TermType.Function, "dspl_window(x, N, name): a window of length N and shape name applied to matrix or scalar x",
            ArgumentConverter.Convert(ArgumentSections.Matrix), ArgumentConverter.Convert(ArgumentSections.RealNumber), ArgumentConverter.Convert(ArgumentSections.Text));
      }

      /// <summary>The shapes by name: w[k] = sum over m of (-1)^m a[m] cos(2 pi m k / (N - 1)).</summary>
      static readonly System.Collections.Generic.Dictionary<string, double[]> shapes = new System.Collections.Generic.Dictionary<string, double[]> {
         { "boxcar", new[] { 1.0 } },
         { "hann", new[] { 0.5, 0.5 } },
         { "hamming", new[] { 0.54, 0.46 } },
         { "blackman", new[] { 0.42, 0.5, 0.08 } },
         { "blackman_harris", new[] { 0.35875, 0.48829, 0.14128, 0.01168 } },
         { "flat", new[] { 0.21557895, 0.41663158, 0.277263158, 0.083578947, 0.006947368 } },
         { "nutall", new[] { 0.355768, 0.487396, 0.144232, 0.012604 } },
         { "nutall3", new[] { 0.375, 0.5, 0.125 } },
         { "nutall3a", new[] { 0.40897, 0.5, 0.09103 } },
         { "nutall3b", new[] { 0.4243801, 0.4973406, 0.0782793 } },
         { "nutall4", new[] { 0.3125, 0.46875, 0.1875, 0.03125 } },
         { "nutall4a", new[] { 0.338946, 0.481973, 0.161054, 0.018027 } },
      };

      /// <summary>The window times the first N elements of a matrix, or times a scalar.</summary>
      public virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result) {
         int n = (int)args[1].obj.ToDouble();
         string name = args.Length > 2 ? (args[2].obj as TString)?.Text ?? "" : "blackman";
         if (!shapes.TryGetValue(name, out double[] a))
            throw new Exception(string.Format("error code: 0x{0:X8}", Module1.ERROR_WIN_TYPE));
         TMatrix matrix = args[0].obj as TMatrix;
         if (n < 1 || (matrix != null && matrix.unit.Length < n))
            throw new Exception(string.Format("error code: 0x{0:X8}", Module1.ERROR_SIZE));
         int columns = matrix == null ? 1 : matrix.unit.GetLength(1);
         var unit = new TNumber[n, 1];
         for (int k = 0; k < n; k++) {
            double w = 0;
            for (int m = 0; m < a.Length; m++)
               w += (m % 2 == 0 ? a[m] : -a[m]) * Math.Cos(2 * Math.PI * m * k / Math.Max(n - 1, 1));
            unit[k, 0] = new TNumber(w * (matrix == null ? args[0] : matrix.unit[k / columns, k % columns]).obj.ToDouble());
         }
         result = new TMatrix(unit);
         return true;
      }
   } // end dspl_window

}
