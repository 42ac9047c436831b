using System;
using System.Text;
using NationalInstruments.TestStand.Interop.API;

namespace TSDBOptions
{
	/// <summary>
	/// Connection strings and statement texts are stored as quoted expression literals; these
	/// helpers move between such a literal and the plain string.
	/// </summary>
	internal static class DBConnectionStringUtility
	{
		/// <summary>
		/// Removes one pair of surrounding double quotes; null gives an empty string.
		/// </summary>
		internal static string TrimDoubleQuotes(string text)
		{
			string trimmed = (text ?? "").Trim();
			if (trimmed.StartsWith("\"", StringComparison.Ordinal))
			{
				trimmed = trimmed.Substring(1);
			}
			if (trimmed.EndsWith("\"", StringComparison.Ordinal))
			{
				trimmed = trimmed.Substring(0, trimmed.Length - 1);
			}
			return trimmed;
		}

		/// <summary>
		/// Escapes backslashes and double quotes so the text can stand inside a string literal.
		/// </summary>
		internal static string EscapeString(string text)
		{
			return text.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		/// <summary>
		/// Undoes EscapeString; with removeQuotes the surrounding quotes of the literal go first.
		/// </summary>
		internal static string UnescapeString(string text, bool removeQuotes)
		{
			string literal = removeQuotes ? TrimDoubleQuotes(text) : (text ?? "");
			StringBuilder plain = new StringBuilder();
			for (int i = 0; i < literal.Length; i++)
			{
				if (literal[i] == '\\' && i + 1 < literal.Length)
				{
					i++;
				}
				plain.Append(literal[i]);
			}
			return plain.ToString();
		}

		/// <summary>
		/// Opens the Data Link dialog on the current connection string; returns the new string, or
		/// an empty one on Cancel.
		/// </summary>
		internal static string DisplayBuildConnectionStringDialog(Engine engine, IntPtr ownerHandle, string text)
		{
			return OleDbDataLinks.DataLinkDialog.Show(ownerHandle, UnescapeString(text, true)) ?? "";
		}
	}
}
