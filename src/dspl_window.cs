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
   } // end dspl_window

}
