using System;
using System.Collections.Generic;
using System.Linq;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace DSPLibrary
{
	/// <summary>
	/// The class that SMath Studio creates: one instance of each function per argument count in its
	/// Arguments, each evaluation handed to the instance whose term it is.
	/// </summary>
	public class Plugin : IPluginHandleEvaluation, IPluginLowLevelEvaluation
	{
		private readonly List<IFunction> functions = new List<IFunction>();

		public TermInfo[] TermsHandled { get; private set; }

		public void Initialize()
		{
			foreach (var type in typeof(Plugin).Assembly.GetTypes())
			{
				if (type.IsClass && typeof(IFunction).IsAssignableFrom(type))
				{
					foreach (int count in (int[])type.GetField("Arguments").GetValue(null))
					{
						functions.Add((IFunction)Activator.CreateInstance(type, count));
					}
				}
			}
			TermsHandled = functions.Select(function => function.GetTermInfo("eng")).ToArray();
		}

		public bool TryEvaluateExpression(Entry value, Store context, out Entry result)
		{
			result = null;
			var function = functions.Find(f => f.Info.Equals(value.Term));
			return function != null && function.TryEvaluateExpression(value, context, ref result);
		}

		public bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			var function = functions.Find(f => f.Info.Equals(value));
			return function != null && function.NumericEvaluation(value, args, ref result);
		}

		public void Dispose()
		{
			functions.Clear();
		}
	}
}
