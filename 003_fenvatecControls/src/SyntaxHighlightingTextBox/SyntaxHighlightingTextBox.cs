/*
 * A rich text box that colours SQL scripts: comments green, quoted strings red and the keywords of
 * the chosen dialect blue. SetSyntax picks the dialect and turns highlighting on for any syntax
 * but None; Highlight colours the current text when highlighting is on, and otherwise leaves it
 * plain.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace fenvatec.Controls.SyntaxHighlightingTextBox
{
	public enum SyntaxEnum
	{
		None,
		SQL_ORACLE,
		TSQL_MSSQL
	}

	public class SyntaxHighlightingTextBox : System.Windows.Forms.RichTextBox
	{
		private const string cszKeywords = "SELECT|FROM|WHERE|AND|OR|NOT|NULL|IS|IN|LIKE|BETWEEN|EXISTS|INSERT|INTO|VALUES|UPDATE|SET|DELETE|CREATE|ALTER|DROP|TABLE|VIEW|INDEX|UNIQUE|PRIMARY|FOREIGN|KEY|REFERENCES|CONSTRAINT|DEFAULT|ON|AS|JOIN|INNER|LEFT|RIGHT|OUTER|GROUP|ORDER|BY|HAVING|UNION|ALL|DISTINCT|CASE|WHEN|THEN|ELSE|END|BEGIN|GRANT|REVOKE|TO|USER|COMMIT|ROLLBACK|DECLARE";
		private const string cszOracleKeywords = "VARCHAR2|NUMBER|DATE|CLOB|BLOB|SEQUENCE|SYNONYM|TABLESPACE|PROCEDURE|FUNCTION|PACKAGE|BODY|TRIGGER|LOOP|EXCEPTION|IDENTIFIED|REPLACE|ROWNUM|NVL|DUAL|EXIT";
		private const string cszMssqlKeywords = "VARCHAR|NVARCHAR|INT|BIGINT|DATETIME|BIT|IDENTITY|PROCEDURE|PROC|FUNCTION|TRIGGER|EXEC|EXECUTE|GO|USE|DATABASE|LOGIN|SCHEMA|TOP|IF|WHILE|PRINT|RETURN|NOLOCK";

		private SyntaxEnum syntax = SyntaxEnum.None;
		private bool enableHighlighting = false;

		public bool EnableHighlighting
		{
			get
			{
				return enableHighlighting;
			}
			set
			{
				enableHighlighting = value;
			}
		}

		public void SetSyntax(SyntaxEnum syntax)
		{
			this.syntax = syntax;
			enableHighlighting = (syntax != SyntaxEnum.None);
		}

		public void Highlight()
		{
			SelectAll();
			SelectionColor = ForeColor;

			if (enableHighlighting)
			{
				string keywords = cszKeywords + "|" + ((syntax == SyntaxEnum.SQL_ORACLE) ? cszOracleKeywords : cszMssqlKeywords);
				Regex regex = new Regex(@"(?<comment>--[^\n]*|/\*[\s\S]*?\*/)|(?<string>'(?:[^']|'')*')|\b(?:" + keywords + @")\b", RegexOptions.IgnoreCase);

				foreach (Match match in regex.Matches(Text))
				{
					Select(match.Index, match.Length);
					SelectionColor = match.Groups["comment"].Success ? Color.Green : (match.Groups["string"].Success ? Color.Red : Color.Blue);
				}
			}

			Select(0, 0);
		}
	}
}
