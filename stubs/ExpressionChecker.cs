// Stand-in for the host engine's expression syntax check: string and number literals, dotted names,
// calls, unary and binary operators, parentheses. A name that the context does not hold is reported
// as unknown, which is not a syntax error.
using System;
using System.Text.RegularExpressions;

namespace NationalInstruments.TestStand.Interop.API
{
    internal class ExpressionChecker
    {
        /// <summary>
        /// Only strings, numbers, dotted names and these operators are recognised. Anything else,
        /// such as the braces of an array literal or an assignment operator like +=, gives a syntax
        /// error, though the real expression language accepts them.
        /// </summary>
        private static readonly Regex Token = new Regex(
            @"\G\s*(?:(?<str>@?""(?:[^""\\]|\\.)*"")|(?<num>\d+(?:\.\d+)?(?:[eE][-+]?\d+)?)|(?<name>[A-Za-z_][A-Za-z_0-9]*(?:\s*(?:\.\s*[A-Za-z_][A-Za-z_0-9]*|\[\s*\d+\s*\]))*)|(?<op>==|!=|<=|>=|&&|\|\||[-+*/%<>=!(),?:]))");

        private readonly string mText;
        private readonly PropertyObject mContext;
        private int mPosition;
        private string mUnknownName;

        private ExpressionChecker(string text, PropertyObject context)
        {
            mText = text;
            mContext = context;
        }

        internal static TSError Check(string expression, PropertyObject context, out string message, out int start, out int end)
        {
            ExpressionChecker checker = new ExpressionChecker(expression ?? "", context);
            message = "";
            start = end = 0;
            try
            {
                if (checker.mText.Trim().Length > 0)
                {
                    checker.Conditional();
                    if (checker.mText.Substring(checker.mPosition).Trim().Length > 0)
                    {
                        throw checker.Error("Unexpected '" + checker.mText.Substring(checker.mPosition).Trim() + "'.");
                    }
                }
            }
            catch (FormatException e)
            {
                message = e.Message;
                start = end = checker.mPosition;
                return TSError.TS_Err_ExpressionSyntax;
            }
            if (checker.mUnknownName != null)
            {
                message = "Unknown variable or property name '" + checker.mUnknownName + "'.";
                return TSError.TS_Err_UnknownVariableOrProperty;
            }
            return TSError.TS_Err_NoError;
        }

        private Match Peek()
        {
            Match match = Token.Match(mText, mPosition);
            return match.Success && match.Length > 0 ? match : null;
        }

        private bool Accept(string op)
        {
            Match match = Peek();
            if (match != null && match.Groups["op"].Success && match.Groups["op"].Value == op)
            {
                mPosition += match.Length;
                return true;
            }
            return false;
        }

        private FormatException Error(string text)
        {
            return new FormatException("Expression syntax error at position " + mPosition + ": " + text);
        }

        private void Conditional()
        {
            Binary(0);
            if (Accept("?"))
            {
                Conditional();
                if (!Accept(":"))
                {
                    throw Error("Expected ':'.");
                }
                Conditional();
            }
        }

        private static readonly string[][] Levels =
        {
            new[] { "||" }, new[] { "&&" }, new[] { "==", "!=", "=" }, new[] { "<", ">", "<=", ">=" }, new[] { "+", "-" }, new[] { "*", "/", "%" }
        };

        private void Binary(int level)
        {
            if (level == Levels.Length)
            {
                Unary();
                return;
            }
            Binary(level + 1);
            while (Array.Exists(Levels[level], Accept))
            {
                Binary(level + 1);
            }
        }

        private void Unary()
        {
            if (Accept("!") || Accept("-") || Accept("+"))
            {
                Unary();
                return;
            }
            Match match = Peek();
            if (match == null)
            {
                throw Error("Unexpected end of expression.");
            }
            if (Accept("("))
            {
                Conditional();
                if (!Accept(")"))
                {
                    throw Error("Expected ')'.");
                }
                return;
            }
            if (match.Groups["op"].Success)
            {
                throw Error("Unexpected '" + match.Groups["op"].Value + "'.");
            }
            mPosition += match.Length;
            if (!match.Groups["name"].Success)
            {
                return;
            }
            string name = Regex.Replace(match.Groups["name"].Value, @"\s+", "");
            if (Accept("("))
            {
                if (!Accept(")"))
                {
                    do
                    {
                        Conditional();
                    } while (Accept(","));
                    if (!Accept(")"))
                    {
                        throw Error("Expected ')' after the arguments of '" + name + "'.");
                    }
                }
            }
            else if (name != "True" && name != "False" && !mContext.HasPath(name))
            {
                mUnknownName = mUnknownName ?? name;
            }
        }
    }
}
