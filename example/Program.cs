// Does the host's part, as SMath Studio would: creates the plug-in and initializes it, then
// evaluates the function named on the command line, or lists every function and evaluates each
// line of standard input in turn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DSPLibrary;
using SMath.Manager;
using SMath.Math.Numeric;
using SMath.Math.Symbolic;

internal static class Program
{
	private static void Main(string[] args)
	{
		using (var plugin = new Plugin())
		{
			plugin.Initialize();
			if (args.Length > 0)
			{
				Evaluate(plugin, string.Join(" ", args));
				return;
			}
			foreach (var info in plugin.TermsHandled)
			{
				Console.WriteLine("{0} ({1}): {2}", info.Text, info.ArgsCount, info.Description);
			}
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length > 0)
				{
					Evaluate(plugin, line);
				}
			}
		}
	}

	/// <summary>"name arg arg ...": prints the result, or the error's message.</summary>
	private static void Evaluate(Plugin plugin, string line)
	{
		var words = Split(line, ' ');
		var term = new Term(words[0], TermType.Function, words.Count - 1);
		var result = new TNumber();
		try
		{
			var values = words.Skip(1).Select(Parse).ToArray();
			Console.WriteLine(plugin.NumericEvaluation(term, values, ref result)
				? Format(result)
				: string.Format("unknown function: {0} with {1} arguments", term.Text, term.ArgsCount));
		}
		catch (Exception e)
		{
			Console.WriteLine(e.Message);
		}
	}

	/// <summary>The parts of text between separators that stand outside brackets.</summary>
	private static List<string> Split(string text, char separator)
	{
		var parts = new List<string>();
		int depth = 0, start = 0;
		for (int i = 0; i <= text.Length; i++)
		{
			if (i == text.Length || (text[i] == separator && depth == 0))
			{
				var part = text.Substring(start, i - start).Trim();
				if (part.Length > 0)
				{
					parts.Add(part);
				}
				start = i + 1;
			}
			else if (text[i] == '[')
			{
				depth++;
			}
			else if (text[i] == ']')
			{
				depth--;
			}
		}
		return parts;
	}

	/// <summary>A number 2.5, a complex number 1+2i, a column vector [1; 2+1i; 3] or a word.</summary>
	private static TNumber Parse(string text)
	{
		if (text.StartsWith("["))
		{
			var items = Split(text.Substring(1, text.Length - 2), ';');
			var unit = new TNumber[items.Count, 1];
			for (int i = 0; i < items.Count; i++)
			{
				unit[i, 0] = Parse(items[i]);
			}
			return new TMatrix(unit);
		}
		double re, im = 0;
		if (Real(text, out re))
		{
			return new TNumber(re);
		}
		// A complex number: the imaginary part starts at the last sign that is not an exponent's.
		int k = text.Length - 1;
		while (k > 0 && !((text[k] == '+' || text[k] == '-') && char.ToLower(text[k - 1]) != 'e'))
		{
			k--;
		}
		var imaginary = text.Substring(k, text.Length - k - 1);
		if (text.EndsWith("i") && (k == 0 || Real(text.Substring(0, k), out re))
			&& (Real(imaginary, out im) || Real(imaginary + "1", out im)))
		{
			return new TNumber(re, im);
		}
		return new TNumber(new TString(text));
	}

	private static bool Real(string text, out double value)
	{
		return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	private static string Format(TNumber number)
	{
		if (number.obj is TMatrix matrix)
		{
			return "[" + string.Join("; ", matrix.unit.Cast<TNumber>().Select(Format)) + "]";
		}
		var value = (TComplex)number.obj;
		var re = value.Re.ToString("G10", CultureInfo.InvariantCulture);
		if (value.Im == 0)
		{
			return re;
		}
		return re + (value.Im < 0 ? "-" : "+") + Math.Abs(value.Im).ToString("G10", CultureInfo.InvariantCulture) + "i";
	}
}
