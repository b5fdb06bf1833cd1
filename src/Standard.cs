using System;
using SMath.Manager;
using SMath.Math.Symbolic;
using SMath.Math.Numeric;


namespace DSPLibrary {
   /// <summary>
   /// Summarize a vector (1xN) or a matrix (MxN).
   /// </summary>
   /// <order>30</order>
   /// <arguments>1</arguments>
   /// <syntax>
   /// sum(vector_or_matrix)
   /// </syntax>
   /// <remarks>
   /// Sum can be applied to a single vector or a matrix.
   /// </remarks>
   public partial class dspl_sum : IFunction {
      /// <summary>Return best suitable arguments.</summary>
      public static int[] Arguments = new int[] { 1 };

      Term _info = null;
      /// <summary>Information about this class (IPiece interface).</summary>
      public virtual Term Info {
         get { return _info; }
         set { _info = value; }
      }

      /// <summary>Constructor</summary>
      public dspl_sum(int childCount) {
         // childCount becomes this term's argument count. Arguments lists one as the only count
         // this function accepts.
         Info = new Term("dspl_sum", TermType.Function, childCount);
      }
      /// <summary>
      /// U1 marshals the returned bool as a single byte, as the interface declares.
      /// </summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      public virtual bool TryEvaluateExpression(SMath.Manager.Entry value, SMath.Math.Store context, ref SMath.Manager.Entry result) {
         // No expression is evaluated here, so result is left as it was passed in.
         return false;
      }

      /// <summary>Name, description and arguments shown by the host.</summary>
      public virtual TermInfo GetTermInfo(string lang) {
         return new TermInfo(Info.Text, TermType.Function, "dspl_sum(x): the sum of all elements of vector or matrix x",
            ArgumentConverter.Convert(ArgumentSections.Matrix));
      }

      /// <summary>The sum of every element, as one number.</summary>
      public virtual bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result) {
         double sum = 0;
         foreach (TNumber item in ((TMatrix)args[0]).unit)
            sum += item.obj.ToDouble();
         result = new TNumber(sum);
         return true;
      }
   } // end dspl_sum

}


// Arguments Attributes for library Standard
internal class ArgumentConverter {
   /// <summary>
   /// Wraps the argument sections unchanged in the ArgumentInfo type the manager expects.
   /// </summary>
   public static SMath.Manager.ArgumentInfo Convert(SMath.Manager.ArgumentSections x)  {
      return new SMath.Manager.ArgumentInfo(x); 
   }
}
