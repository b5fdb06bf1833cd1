using System;
using SMath.Math.Symbolic;
using SMath.Manager;
using SMath.Math.Numeric;

namespace DSPLibrary {
   /// <summary>
   /// Summarize squares of a vector (1xN) or a matrix(MxN).
   /// </summary>
   /// <order>40</order>
   /// <arguments>1</arguments>
   /// <syntax>
   /// sum_sqr(vector_or_matrix)
   /// </syntax>
   /// <remarks>
   /// Sum_sqr can be applied to a single vector or a matrix.
   /// </remarks>
   public partial class dspl_sum_sqr : IFunction {
      /// <summary>Return best suitable arguments.</summary>
      public static int[] Arguments = new int[] { 1 };

      /// <summary>
      /// Null until the constructor assigns it through Info.
      /// </summary>
      Term _info = null;
      /// <summary>Information about this class (IPiece interface).</summary>
      public virtual Term Info {
         get { return _info; }
         set { _info = value; }
      }

      /// <summary>Constructor</summary>
      public dspl_sum_sqr(int childCount) {
         // childCount becomes this term's argument count. Arguments lists one as the only count
         // accepted.
         Info = new Term("dspl_sum_sqr", TermType.Function, childCount);
      }
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public virtual bool TryEvaluateExpression(SMath.Manager.Entry value, SMath.Math.Store context, ref SMath.Manager.Entry result) {
         // Always declines, so result keeps the value passed in for every input.
         return false;
      }

      /// <summary>Name, description and arguments shown by the host.</summary>
      public virtual TermInfo GetTermInfo(string lang) {
         return new TermInfo(Info.Text, TermType.Function, "dspl_sum_sqr(x): the sum of the squares of all elements of vector or matrix x",
            ArgumentConverter.Convert(ArgumentSections.Matrix));
      }

      /// <summary>The sum of the squares of every element, as one number.</summary>
      public virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result) {
         double sum = 0;
         foreach (TNumber item in ((TMatrix)args[0]).unit)
            sum += item.obj.ToDouble() * item.obj.ToDouble();
         result = new TNumber(sum);
         return true;
      }
   } // end dspl_sum_sqr

}
