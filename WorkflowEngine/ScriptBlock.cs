/*
 * Splits script text into trimmed, numbered lines and groups them into blocks. Each block's kind
 * comes from the keyword at the start of its first line. GetLines produces the ScriptLine values,
 * a ScriptBlock holds them in Lines, and BlockType looks only at Lines[0] each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraroTro;

namespace WorkflowEngineNS
{
	internal class ScriptBlock
	{
		public List<ScriptLine> Lines { get; set; }

		public ScriptBlock()
		{
			this.Lines = new List<ScriptLine>(10);
		}

		public enum BlockTypeEnum
		{
			If,
			Else,
			ElseIf,
			End,
			Loop,
			EndLoop,
			For,
			Next,
			FileLoop,
			FileEndLoop,
			While,
			WEnd,
			Other
		}

		public BlockTypeEnum BlockType
		{
			get
			{
				// An empty block has no first line to inspect, so it is reported as Other.
				if (this.Lines.Count() == 0)
				{ return BlockTypeEnum.Other; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("if"))
				{ return BlockTypeEnum.If; }

				// The tests are case-insensitive prefix matches, so their order matters: else if
				// is tested before else, and endloop before end, because the shorter keyword would
				// also match the longer one.
				if (this.Lines[0].Text.StartsWithIgnoreCase("elseif") || this.Lines[0].Text.StartsWithIgnoreCase("else if"))
				{ return BlockTypeEnum.ElseIf; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("else"))
				{ return BlockTypeEnum.Else; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("endloop"))
				{ return BlockTypeEnum.EndLoop; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("end"))
				{ return BlockTypeEnum.End; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("loop"))
				{ return BlockTypeEnum.Loop; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("for"))
				{ return BlockTypeEnum.For; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("next"))
				{ return BlockTypeEnum.Next; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("XmlLoop") || this.Lines[0].Text.StartsWithIgnoreCase("FileLoop"))
				{ return BlockTypeEnum.FileLoop; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("XmlEndLoop") || this.Lines[0].Text.StartsWithIgnoreCase("FileEndLoop"))
				{ return BlockTypeEnum.FileEndLoop; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("While"))
				{ return BlockTypeEnum.While; }

				if (this.Lines[0].Text.StartsWithIgnoreCase("WEnd"))
				{ return BlockTypeEnum.WEnd; }

				return BlockTypeEnum.Other;
			}
		}
	}

	internal struct ScriptLine
	{
		public int LineNumber { get; set; }

		public string Text { get; set; }

		public ScriptLine(int LineNumber, string Line)
		{
			this.LineNumber = LineNumber;
			this.Text = Line;
		}

		public static List<ScriptLine> GetLines(string Script)
		{
			List<ScriptLine> Lines = new List<ScriptLine>(Script.GetCountOf("\n"));
			int i = 0;
			foreach (string l in Script.Split("\n"))
			{
				Lines.Add(new ScriptLine(i, l.Trim()));
				i++;
			}

			return Lines;
		}
	}



}
