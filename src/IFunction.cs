using System;
using SMath.Manager;
using SMath.Math.Symbolic;
using SMath.Math.Numeric;

namespace DSPLibrary {
   /// <summary>Interface all functions need to support.</summary>
   public interface IFunction {
      /// <summary>Information for a specific term contained in this library.</summary>
      Term Info { get; }
      /// <summary>Return textual information for a specific language.</summary>
      TermInfo GetTermInfo(string lang);
      /// <summary>For automatic evaluation only (online evaluation in the editor).</summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      bool TryEvaluateExpression(Entry value, SMath.Math.Store context, ref Entry result);
      /// <summary>Numeric evaluation of the term with the given arguments.</summary>
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result);
   } // end interface IFunction

} // end namespace DSPLibrary
