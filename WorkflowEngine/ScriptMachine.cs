using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using BpApplication;
using BraroTro;
using WorkflowData;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS
{
	/// <summary>
	/// Interpreter der Workflow-Skripte: führt ein Skript Zeile für Zeile aus
	/// (Declare, Global, Zuweisungen, Ausdrücke, If/ElseIf/Else/EndIf, For/Next, While/WEnd,
	/// Loop/EndLoop, XmlLoop/FileLoop, ExitFor/ExitLoop/ExitScript, ExecuteScript und die Funktionen).
	/// </summary>
	public class ScriptMachine : IDisposable
	{
		#region Ereignisse

		public event MessageEventHandler MessageEvent;
		public event MessageEventHandler DebugEvent;
		public event ProgressEventHandler ProgressEventScript;
		public event GlobalVariableEventHandler GlobalVariableEvent;
		public event WorkFormUICommandEventHandler UICommand;

		#endregion

		#region Eigenschaften

		public bool Cancel { get; private set; }
		public bool PluginLicenseUpdated { get; set; }
		public string FilenameForm { get; set; }

		#endregion

		private enum Flow { Normal, ExitFor, ExitLoop, ExitScript }

		private FunctionMain _functionMain;
		private Dictionary<string, Variable> _variables = new Dictionary<string, Variable>();
		private readonly Dictionary<string, IDataFile> _files = new Dictionary<string, IDataFile>();
		private readonly Dictionary<string, OleDbDataClass> _databaseObjects = new Dictionary<string, OleDbDataClass>();
		private readonly Dictionary<string, BPDataClass> _bueroPlusDataObjects = new Dictionary<string, BPDataClass>();
		private readonly Dictionary<string, BpTable> _bueroPlusDetailTables = new Dictionary<string, BpTable>();
		private readonly Dictionary<string, BPDataset> _bpDatasets = new Dictionary<string, BPDataset>();
		private BPDataClass _currentRecord;
		private OleDbDataClass _dbData;
		private DateTime _lastExecution;
		private Worker _worker;
		private Trigger _trigger;
		private int _lineNumber;

		#region Skript ausführen

		/// <summary>
		/// Führt das Skript eines Workers aus
		/// </summary>
		/// <returns>true, wenn der aktuelle Datensatz aktualisiert wurde</returns>
		public bool ExecuteScript(string Script, BPDataClass CurrentRecord, IDataFile File, OleDbDataClass DbData, DateTime LastExecution, Worker ActWorker, Trigger ActTrigger)
		{
			_worker = ActWorker;
			_trigger = ActTrigger;
			_lastExecution = LastExecution;
			_files.Remove("inputfile");
			if (File != null)
			{
				_files[(File.DataName ?? "InputFile").ToLower()] = File;
			}
			return Execute(Script, null, CurrentRecord, DbData);
		}

		/// <summary>
		/// Führt ein Skript mit Parametern aus (WorkForms)
		/// </summary>
		public bool ExecuteScript(string Script, Dictionary<string, Variable> Parameters, BPDataClass CurrentRecord = null)
		{
			return Execute(Script, Parameters, CurrentRecord, null);
		}

		private bool Execute(string Script, Dictionary<string, Variable> Parameters, BPDataClass CurrentRecord, OleDbDataClass DbData)
		{
			if (_functionMain == null)
			{
				_functionMain = new FunctionMain();
				foreach (IWorkflowFunction function in _functionMain.Functions.Values)
				{
					Subscribe(function, true);
				}
			}

			Cancel = false;
			_currentRecord = CurrentRecord;
			_dbData = DbData;
			_bpDatasets.Clear();
			_variables = new Dictionary<string, Variable>();
			if (Parameters != null)
			{
				foreach (Variable p in Parameters.Values)
				{
					_variables[p.Name.ToLower()] = p;
				}
			}

			ExecuteLines(ScriptLine.GetLines(Script ?? string.Empty));

			bool updated = false;
			if (_currentRecord != null && _currentRecord.IsEdited)
			{
				updated = _currentRecord.Update(Settings.BPLoginName);
			}
			if (_dbData != null && _dbData.HasChanges)
			{
				updated = true;
			}
			PluginLicenseUpdated |= _functionMain.PluginLicenseUpdated;
			return updated;
		}

		public void CancelScript()
		{
			Cancel = true;
		}

		public void Dispose()
		{
			if (_functionMain != null)
			{
				foreach (IWorkflowFunction function in _functionMain.Functions.Values)
				{
					Subscribe(function, false);
				}
				_functionMain = null;
			}
			_files.Clear();
		}

		private void Subscribe(IWorkflowFunction function, bool add)
		{
			if (add)
			{
				function.MessageEvent += Function_MessageEvent;
				function.GetVariableValueEvent += GetVariableValue;
				function.SetVariableValueEvent += SetVariableValue;
				function.VariableExistsEvent += VariableExists;
				function.GetTableDataEvent += GetTableData;
				function.GetBpDatasetEvent += GetBpDataset;
				function.GetOleDbDataEvent += GetOleDbData;
				function.SpecialFunctionEvent += SpecialFunction;
				function.UICommandEvent += Function_UICommand;
			}
			else
			{
				function.MessageEvent -= Function_MessageEvent;
				function.GetVariableValueEvent -= GetVariableValue;
				function.SetVariableValueEvent -= SetVariableValue;
				function.VariableExistsEvent -= VariableExists;
				function.GetTableDataEvent -= GetTableData;
				function.GetBpDatasetEvent -= GetBpDataset;
				function.GetOleDbDataEvent -= GetOleDbData;
				function.SpecialFunctionEvent -= SpecialFunction;
				function.UICommandEvent -= Function_UICommand;
			}
		}

		#endregion

		#region Zeilen und Blöcke

		private Flow ExecuteLines(List<ScriptLine> Lines)
		{
			var texts = Lines.Select(l => new ScriptLine(l.LineNumber, StripComment(l.Text))).ToList();
			return ExecuteRange(texts, 0, texts.Count);
		}

		private static string StripComment(string text)
		{
			bool quoted = false;
			for (int i = 0; i < text.Length - 1; i++)
			{
				if (text[i] == '"') quoted = !quoted;
				else if (!quoted && text[i] == '-' && text[i + 1] == '-') return text.Substring(0, i).Trim();
			}
			return text.Trim();
		}

		private static string FirstWord(string text)
		{
			int i = 0;
			while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
			return text.Substring(0, i).ToLower();
		}

		/// <summary>
		/// Blocktyp einer Zeile; nur wenn das erste Wort das Schlüsselwort selbst ist (nicht z.B. eine Variable "Format")
		/// </summary>
		private static ScriptBlock.BlockTypeEnum Kind(ScriptLine line)
		{
			switch (FirstWord(line.Text))
			{
				case "if": case "elseif": case "else": case "endif": case "end": case "loop": case "endloop":
				case "for": case "next": case "xmlloop": case "fileloop": case "xmlendloop": case "fileendloop":
				case "while": case "wend":
					var block = new ScriptBlock();
					block.Lines.Add(line);
					return block.BlockType;
				default:
					return ScriptBlock.BlockTypeEnum.Other;
			}
		}

		/// <summary>
		/// Sucht das Ende des Blocks, der in Zeile Start beginnt
		/// </summary>
		private static int FindEnd(List<ScriptLine> lines, int start, int end, ScriptBlock.BlockTypeEnum open, ScriptBlock.BlockTypeEnum close)
		{
			int depth = 0;
			for (int i = start + 1; i < end; i++)
			{
				var kind = Kind(lines[i]);
				if (kind == open) depth++;
				else if (kind == close)
				{
					if (depth == 0) return i;
					depth--;
				}
			}
			throw new Exception(string.Format("Zeile {0}: Blockende zu '{1}' fehlt", lines[start].LineNumber + 1, lines[start].Text));
		}

		private Flow ExecuteRange(List<ScriptLine> lines, int start, int end)
		{
			int i = start;
			while (i < end)
			{
				ScriptLine line = lines[i];
				if (line.Text == string.Empty)
				{
					i++;
					continue;
				}
				if (Cancel) return Flow.ExitScript;

				_lineNumber = line.LineNumber;
				if (!SendDebug(line.Text, line.LineNumber)) return Flow.ExitScript;

				try
				{
					switch (Kind(line))
					{
						case ScriptBlock.BlockTypeEnum.If:
							{
								int blockEnd = FindEnd(lines, i, end, ScriptBlock.BlockTypeEnum.If, ScriptBlock.BlockTypeEnum.End);
								Flow flow = ExecuteIf(lines, i, blockEnd);
								if (flow != Flow.Normal) return flow;
								i = blockEnd + 1;
								continue;
							}
						case ScriptBlock.BlockTypeEnum.For:
							{
								int blockEnd = FindEnd(lines, i, end, ScriptBlock.BlockTypeEnum.For, ScriptBlock.BlockTypeEnum.Next);
								Flow flow = ExecuteFor(lines, i, blockEnd);
								if (flow == Flow.ExitScript || flow == Flow.ExitLoop) return flow;
								i = blockEnd + 1;
								continue;
							}
						case ScriptBlock.BlockTypeEnum.While:
							{
								int blockEnd = FindEnd(lines, i, end, ScriptBlock.BlockTypeEnum.While, ScriptBlock.BlockTypeEnum.WEnd);
								string condition = line.Text.Substring(5).Trim();
								while (!Cancel && IsTrue(Evaluate(condition)))
								{
									Flow flow = ExecuteRange(lines, i + 1, blockEnd);
									if (flow == Flow.ExitScript || flow == Flow.ExitFor) return flow;
									if (flow == Flow.ExitLoop) break;
								}
								i = blockEnd + 1;
								continue;
							}
						case ScriptBlock.BlockTypeEnum.Loop:
							{
								int blockEnd = FindEnd(lines, i, end, ScriptBlock.BlockTypeEnum.Loop, ScriptBlock.BlockTypeEnum.EndLoop);
								Flow flow = ExecuteTableLoop(lines, i, blockEnd);
								if (flow == Flow.ExitScript || flow == Flow.ExitFor) return flow;
								i = blockEnd + 1;
								continue;
							}
						case ScriptBlock.BlockTypeEnum.FileLoop:
							{
								int blockEnd = FindEnd(lines, i, end, ScriptBlock.BlockTypeEnum.FileLoop, ScriptBlock.BlockTypeEnum.FileEndLoop);
								IDataFile file = GetDataFile(GetString(Evaluate(line.Text.Substring(line.Text.IndexOf('(')))));
								file.FetchFirst();
								while (!Cancel && !file.EOF)
								{
									Flow flow = ExecuteRange(lines, i + 1, blockEnd);
									if (flow == Flow.ExitScript || flow == Flow.ExitFor) return flow;
									if (flow == Flow.ExitLoop) break;
									file.FetchNext();
								}
								i = blockEnd + 1;
								continue;
							}
						case ScriptBlock.BlockTypeEnum.Other:
							{
								Flow flow = ExecuteStatement(line.Text);
								if (flow != Flow.Normal) return flow;
								break;
							}
						default:
							throw new Exception(string.Format("'{0}' ohne zugehörigen Blockanfang", line.Text));
					}
				}
				catch (ScriptException)
				{
					throw;
				}
				catch (Exception ex)
				{
					SendMessage(string.Format("Fehler in Zeile {0}: {1}", line.LineNumber + 1, ex.Message), line.LineNumber, MessageTypeEnum.Error);
					throw new ScriptException(string.Format("Zeile {0}: {1}", line.LineNumber + 1, ex.Message), ex);
				}
				i++;
			}
			return Flow.Normal;
		}

		/// <summary>
		/// Fehler, der bereits mit Zeilennummer gemeldet wurde
		/// </summary>
		private class ScriptException : Exception
		{
			public ScriptException(string message, Exception inner) : base(message, inner) { }
		}

		private Flow ExecuteIf(List<ScriptLine> lines, int start, int end)
		{
			// Zweige: If, ElseIf..., Else auf derselben Ebene
			var branches = new List<int> { start };
			int depth = 0;
			for (int i = start + 1; i < end; i++)
			{
				var kind = Kind(lines[i]);
				if (kind == ScriptBlock.BlockTypeEnum.If) depth++;
				else if (kind == ScriptBlock.BlockTypeEnum.End) depth--;
				else if (depth == 0 && (kind == ScriptBlock.BlockTypeEnum.ElseIf || kind == ScriptBlock.BlockTypeEnum.Else)) branches.Add(i);
			}
			branches.Add(end);

			for (int b = 0; b < branches.Count - 1; b++)
			{
				ScriptLine line = lines[branches[b]];
				bool take;
				if (Kind(line) == ScriptBlock.BlockTypeEnum.Else)
				{
					take = true;
				}
				else
				{
					_lineNumber = line.LineNumber;
					string text = line.Text;
					int condStart = FirstWord(text) == "else" ? text.IndexOf("if", 4, StringComparison.OrdinalIgnoreCase) + 2 : FirstWord(text).Length;
					int thenPos = LastKeyword(text, "then");
					if (thenPos < 0) throw new Exception("'Then' fehlt");
					take = IsTrue(Evaluate(text.Substring(condStart, thenPos - condStart)));
				}
				if (take) return ExecuteRange(lines, branches[b] + 1, branches[b + 1]);
			}
			return Flow.Normal;
		}

		/// <summary>
		/// Position des letzten Schlüsselworts (Then, To) als eigenes Wort
		/// </summary>
		private static int LastKeyword(string text, string keyword)
		{
			var matches = System.Text.RegularExpressions.Regex.Matches(text, @"(?<=[\s\)""])" + keyword + @"(?=[\s\(""]|$)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			return matches.Count == 0 ? -1 : matches[matches.Count - 1].Index;
		}

		private Flow ExecuteFor(List<ScriptLine> lines, int start, int end)
		{
			// For i = Start To End
			string text = lines[start].Text.Substring(3).Trim();
			int eq = text.IndexOf('=');
			int to = LastKeyword(text, "to");
			if (eq < 0 || to < 0) throw new Exception("Ungültige For-Anweisung");
			string name = text.Substring(0, eq).Trim();
			int from = GetInteger(Evaluate(text.Substring(eq + 1, to - eq - 1)));
			int until = GetInteger(Evaluate(text.Substring(to + 2)));
			if (!VariableExists(name))
			{
				DeclareLocal(name, VarType.Integer);
			}

			for (int counter = from; counter <= until && !Cancel; counter++)
			{
				SetVariableValue(name, counter);
				Flow flow = ExecuteRange(lines, start + 1, end);
				if (flow == Flow.ExitFor) break;
				if (flow != Flow.Normal) return flow;
				counter = GetInteger(GetVariableValue(name));
			}
			return Flow.Normal;
		}

		private Flow ExecuteTableLoop(List<ScriptLine> lines, int start, int end)
		{
			string text = lines[start].Text;
			string table = GetString(Evaluate(text.Substring(text.IndexOf('('))));

			BPDataset dataset = GetBpDataset(table);
			if (dataset != null)
			{
				int count = dataset.RecordCount, n = 0;
				dataset.FetchFirst();
				while (!Cancel && !dataset.EOF)
				{
					ProgressEventScript?.Invoke(this, new ProgressEventArgs(++n, count, table));
					Flow flow = ExecuteRange(lines, start + 1, end);
					if (flow == Flow.ExitLoop) break;
					if (flow != Flow.Normal) return flow;
					dataset.FetchNext();
				}
				return Flow.Normal;
			}

			OleDbDataClass data = GetOleDbData(table);
			if (data == null) throw new Exception(string.Format("Tabelle {0} nicht vorhanden", table));
			data.FetchFirst();
			while (!Cancel && !data.EOF)
			{
				Flow flow = ExecuteRange(lines, start + 1, end);
				if (flow == Flow.ExitLoop) break;
				if (flow != Flow.Normal) return flow;
				data.FetchNext();
			}
			return Flow.Normal;
		}

		private Flow ExecuteStatement(string text)
		{
			string word = FirstWord(text);
			switch (word)
			{
				case "declare":
					Declare(text.Substring(7), false);
					return Flow.Normal;
				case "global":
					FunctionInfo.CheckFunction(UniqueNameEnum.GlobalVariable);
					Declare(text.Substring(6), true);
					return Flow.Normal;
				case "exitfor":
					return Flow.ExitFor;
				case "exitloop":
					return Flow.ExitLoop;
				case "exitscript":
					FunctionInfo.CheckFunction("ExitScript");
					return Flow.ExitScript;
			}

			// Zuweisung: Name = Ausdruck oder Name[Index] = Ausdruck
			int p = word.Length;
			if (p > 0 && char.IsLetter(text[0]))
			{
				string index = null;
				int q = p;
				while (q < text.Length && char.IsWhiteSpace(text[q])) q++;
				if (q < text.Length && text[q] == '[')
				{
					int close = FindClosing(text, q, '[', ']');
					index = text.Substring(q + 1, close - q - 1);
					q = close + 1;
					while (q < text.Length && char.IsWhiteSpace(text[q])) q++;
				}
				if (q < text.Length && text[q] == '=' && (q + 1 >= text.Length || text[q + 1] != '='))
				{
					string name = text.Substring(0, p);
					object value = Evaluate(text.Substring(q + 1));
					if (index == null)
					{
						SetVariableValue(name, value);
					}
					else
					{
						SetElement(GetVariableValue(name), Evaluate(index), value);
					}
					return Flow.Normal;
				}
			}

			// Funktionsaufruf ohne Zuweisung
			Evaluate(text);
			return Flow.Normal;
		}

		private static int FindClosing(string text, int open, char openChar, char closeChar)
		{
			int depth = 0;
			bool quoted = false;
			for (int i = open; i < text.Length; i++)
			{
				if (text[i] == '"') quoted = !quoted;
				if (quoted) continue;
				if (text[i] == openChar) depth++;
				else if (text[i] == closeChar && --depth == 0) return i;
			}
			throw new Exception(string.Format("'{0}' fehlt", closeChar));
		}

		#endregion

		#region Variablen

		/// <summary>
		/// Declare Name as Typ / Global Name as Typ
		/// </summary>
		private void Declare(string text, bool global)
		{
			int asPos = text.IndexOf(" as ", StringComparison.OrdinalIgnoreCase);
			if (asPos < 0) throw new Exception("Ungültige Deklaration, 'as' fehlt");
			string name = text.Substring(0, asPos).Trim();
			string typeName = text.Substring(asPos + 4).Trim();
			VarType type = Variable.GetVarType(typeName);
			if (type == VarType.Dictionary) FunctionInfo.CheckFunction("Dictionary");
			if (type == VarType.DataTable) FunctionInfo.CheckFunction("DataTable");

			if (global)
			{
				GlobalVariableEvent?.Invoke(this, new GlobalVariableEventArgs(new Variable(name, DefaultValue(type), type), GlobalVariableEventArgs.VariableActionEnum.Declare));
				return;
			}

			// Ein bereits übergebener Wert (z.B. SelectedRow) bleibt erhalten
			Variable existing;
			if (_variables.TryGetValue(name.ToLower(), out existing))
			{
				object value = existing.Value;
				VarType valueType = existing.VType;
				ConvertValue(ref value, ref valueType, type);
				existing.Value = value;
				existing.VType = type;
				return;
			}
			DeclareLocal(name, type);
		}

		private void DeclareLocal(string name, VarType type)
		{
			_variables[name.ToLower()] = new Variable(name, DefaultValue(type), type);
		}

		private static object DefaultValue(VarType type)
		{
			switch (type)
			{
				case VarType.String: return string.Empty;
				case VarType.Integer: return 0;
				case VarType.Decimal: return 0M;
				case VarType.Date: return DateTime.MinValue;
				case VarType.Boolean: return false;
				case VarType.Array: return new List<string>();
				case VarType.Dictionary: return new Dictionary<string, object>();
				case VarType.DataTable: return new DataTable();
				default: return null;
			}
		}

		private Variable GetGlobal(string name)
		{
			if (GlobalVariableEvent == null) return null;
			var check = new GlobalVariableEventArgs(new Variable(name, false, VarType.Boolean), GlobalVariableEventArgs.VariableActionEnum.CheckIfExists);
			GlobalVariableEvent(this, check);
			if (!(check.Variable.Value is bool exists) || !exists) return null;

			var get = new GlobalVariableEventArgs(new Variable(name, null, VarType.Unknown), GlobalVariableEventArgs.VariableActionEnum.Get);
			GlobalVariableEvent(this, get);
			return get.Variable;
		}

		private object GetVariableValue(string Name)
		{
			Variable v;
			if (_variables.TryGetValue(Name.ToLower(), out v)) return v.Value;
			v = GetGlobal(Name);
			if (v != null) return v.Value;
			throw new Exception(string.Format("Variable '{0}' ist nicht deklariert", Name));
		}

		private bool VariableExists(string Name)
		{
			return _variables.ContainsKey(Name.ToLower()) || GetGlobal(Name) != null;
		}

		private void SetVariableValue(string Name, object Value)
		{
			Variable v;
			if (!_variables.TryGetValue(Name.ToLower(), out v))
			{
				v = GetGlobal(Name);
				if (v == null)
				{
					throw new Exception(string.Format("Variable '{0}' ist nicht deklariert", Name));
				}
				object globalValue = Value;
				VarType globalType = Variable.GetVarType(Value?.GetType().Name ?? "string");
				if (v.VType != VarType.Unknown) ConvertValue(ref globalValue, ref globalType, v.VType);
				GlobalVariableEvent(this, new GlobalVariableEventArgs(new Variable(v.Name, globalValue, globalType), GlobalVariableEventArgs.VariableActionEnum.Set));
				return;
			}

			object value = Value;
			VarType valueType = Variable.GetVarType(Value?.GetType().Name ?? "string");
			if (v.VType != VarType.Unknown && Value != null) ConvertValue(ref value, ref valueType, v.VType);
			v.Value = value;
		}

		private static void SetElement(object container, object index, object value)
		{
			if (container is List<string> list) list[GetInteger(index)] = GetString(value);
			else if (container is Dictionary<string, object> dictionary) dictionary[GetString(index)] = value;
			else throw new Exception("Zuweisung mit Index nur für Array und Dictionary möglich");
		}

		private static object GetElement(object container, object index)
		{
			switch (container)
			{
				case List<string> list: return list[GetInteger(index)];
				case Dictionary<string, object> dictionary:
					object value;
					if (!dictionary.TryGetValue(GetString(index), out value)) throw new Exception(string.Format("Key '{0}' nicht vorhanden", index));
					return value;
				case XmlNodeList nodes: return nodes[GetInteger(index)];
				case IList other: return other[GetInteger(index)];
				default: throw new Exception("Index nur für Array, Dictionary oder XmlElementList möglich");
			}
		}

		/// <summary>
		/// Wandelt einen Wert in den Zieltyp um
		/// </summary>
		public static void ConvertValue(ref object Value, ref VarType ValueType, VarType TargetType)
		{
			if (Value == DBNull.Value) Value = null;
			try
			{
				switch (TargetType)
				{
					case VarType.String:
						Value = GetString(Value);
						break;
					case VarType.Integer:
						Value = Value is string s && s.Trim() == string.Empty ? 0 : GetInteger(Value);
						break;
					case VarType.Decimal:
						Value = Value is string d && d.Trim() == string.Empty ? 0M : ToDecimal(Value);
						break;
					case VarType.Date:
						if (Value is string t && t.Trim() != string.Empty)
						{
							DateTime date;
							if (!Utility.TryGetDateTime(t, out date))
							{
								throw new FormatException();
							}
							Value = date;
						}
						else
						{
							Value = Value == null || Value is string ? DateTime.MinValue : Convert.ToDateTime(Value);
						}
						break;
					case VarType.Boolean:
						Value = Value is string b ? b.Trim().GetBoolean() || b.Trim().ToLower() == "wahr" : Utility.GetBoolean(Value);
						break;
					default:
						if (Value != null && Variable.GetVarType(Value.GetType()) != TargetType && !(TargetType == VarType.XmlElementList && Value is XmlNodeList)
							&& !(TargetType == VarType.XmlElement && Value is XmlElement) && !(TargetType == VarType.DataTable && Value is DataTable)
							&& !(TargetType == VarType.Array && Value is List<string>) && !(TargetType == VarType.Dictionary && Value is Dictionary<string, object>))
						{
							throw new InvalidCastException();
						}
						break;
				}
			}
			catch (Exception)
			{
				throw new Exception(string.Format("Der Wert '{0}' kann nicht in den Typ {1} umgewandelt werden", Value, TargetType));
			}
			ValueType = TargetType;
		}

		#endregion

		#region Antworten an die Funktionen

		private void Function_MessageEvent(object sender, MessageEventArgs e)
		{
			if (e.LineNumber < 0) e.LineNumber = _lineNumber;
			MessageEvent?.Invoke(sender, e);
		}

		private void Function_UICommand(object sender, WorkFormUICommandEventArgs e)
		{
			UICommand?.Invoke(sender, e);
		}

		private DataTable GetTableData(string TableName, string Fields)
		{
			Variable v;
			if (_variables.TryGetValue(TableName.ToLower(), out v) && v.Value is DataTable table) return table;

			OleDbDataClass data = GetOleDbData(TableName);
			if (data != null)
			{
				return string.IsNullOrEmpty(Fields) ? data.GetDataTable() : data.GetDataTable(Fields.Split(',').Select(x => x.Trim()).ToArray());
			}
			throw new Exception(string.Format("Tabelle {0} nicht vorhanden", TableName));
		}

		private BPDataset GetBpDataset(string TableName)
		{
			if (GetOleDbData(TableName) != null) return null;

			if (_currentRecord != null && string.Equals(_currentRecord.TableName, TableName, StringComparison.OrdinalIgnoreCase))
			{
				if (_currentRecord.Dataset.CurrentDataClass == null) _currentRecord.Dataset.CurrentDataClass = _currentRecord;
				return _currentRecord.Dataset;
			}

			BPDataset dataset;
			if (_bpDatasets.TryGetValue(TableName.ToLower(), out dataset)) return dataset;
			if (!BPApplication.IsInitialized) return null;

			dataset = BPApplication.GetDataset(TableName);
			_bpDatasets[TableName.ToLower()] = dataset;
			return dataset;
		}

		private OleDbDataClass GetOleDbData(string TableName)
		{
			if (_dbData != null && string.Equals(_dbData.TableName, TableName, StringComparison.OrdinalIgnoreCase)) return _dbData;
			OleDbDataClass data;
			return _databaseObjects.TryGetValue(TableName.ToLower(), out data) ? data : null;
		}

		private object SpecialFunction(BaseFunction.SpecialFunctionEnum SpecialFunction, object Data)
		{
			switch (SpecialFunction)
			{
				case BaseFunction.SpecialFunctionEnum.GetActTrigger:
					return _trigger;
				case BaseFunction.SpecialFunctionEnum.GetActWorkflow:
					return _worker?.Parent;
				case BaseFunction.SpecialFunctionEnum.SaveRecords:
					if (_currentRecord != null && _currentRecord.IsEdited) _currentRecord.Update(Settings.BPLoginName);
					if (_dbData != null && _dbData.HasChanges) _dbData.Update();
					return null;
			}
			return null;
		}

		private IDataFile GetDataFile(string name)
		{
			IDataFile file;
			if (!_files.TryGetValue(Path.GetFileName(name).ToLower(), out file))
			{
				throw new Exception(string.Format("File {0} nicht vorhanden", name));
			}
			return file;
		}

		#endregion

		#region Funktionen

		private object CallFunction(string name, object[] args)
		{
			string lname = name.ToLower();
			if (lname == "executescript")
			{
				FunctionInfo.CheckFunction("ExecuteScript");
				ExecuteSubScript(args);
				return true;
			}
			if (lname == "gettablerange")
			{
				FunctionInfo.CheckFunction("GetTableRange");
				return GetTableRange(args);
			}

			if (name.Contains("."))
			{
				WorkflowPlugin.IWfPluginBasic plugin;
				if (!_functionMain.GetPluginFunction(name, out plugin))
				{
					throw new Exception(string.Format("Unbekannte Funktion: {0}", name));
				}
				plugin.SendMessage += Plugin_SendMessage;
				try
				{
					return plugin.Execute(args);
				}
				finally
				{
					plugin.SendMessage -= Plugin_SendMessage;
				}
			}

			IWorkflowFunction function;
			if (!_functionMain.GetFunction(lname, out function))
			{
				throw new Exception(string.Format("Unbekannte Funktion: {0}", name));
			}
			if (function.ValidDate >= FunctionInfo.LicenseDate)
			{
				throw new Exception("Diese Funktion ist mit der aktuellen Lizenz nicht verfügbar: " + function.FunctionName);
			}

			function.SetDataFiles(_files);
			function.LastExecutionTimestamp = _lastExecution;
			function.DatabaseObjects = _databaseObjects;
			function.BueroPlusDataObjects = _bueroPlusDataObjects;
			function.BueroPlusDetailTables = _bueroPlusDetailTables;
			function.UserName = Settings.BPLoginName;
			object result = function.Execute(args);
			// mit SqlGetTable geladene Tabellen stehen den übrigen Funktionen unter "verbindung:tabelle" zur Verfügung
			if (result is OleDbDataClass data) _databaseObjects[data.TableName.ToLower()] = data;
			return result;
		}

		private void Plugin_SendMessage(string Message, WorkflowPlugin.MessageTypeEnum MessageType)
		{
			MessageTypeEnum type;
			if (!Enum.TryParse(MessageType.ToString(), out type)) type = MessageTypeEnum.Info;
			SendMessage(Message, _lineNumber, type);
		}

		/// <summary>
		/// ExecuteScript("Skriptname"[, "Workflow"]): führt das Skript eines anderen Workers aus
		/// </summary>
		private void ExecuteSubScript(object[] args)
		{
			if (args.Length < 1 || args.Length > 2) throw new Exception("Ungültige Anzahl Parameter in Funktionsaufruf");
			string scriptName = GetString(args[0]);
			WorkflowData.Workflow workflow = _worker?.Parent;
			if (args.Length == 2)
			{
				string file = GetString(args[1]);
				if (Path.GetExtension(file) == string.Empty) file += ".nwf";
				workflow = WorkflowData.Workflow.LoadWorkflow(Path.Combine(Settings.WorkingDirectory, file));
			}
			Worker worker = workflow?.Workers.FirstOrDefault(x => string.Equals(x.Title, scriptName, StringComparison.OrdinalIgnoreCase));
			if (worker == null) throw new Exception(string.Format("Skript '{0}' nicht gefunden", scriptName));

			ExecuteLines(ScriptLine.GetLines(worker.Script ?? string.Empty));
		}

		/// <summary>
		/// GetTableRange("Tabelle", "IndexName", "IndexFeld", "RangeStart", "RangeEnd"): setzt einen Bereich auf eine Büro+ Tabelle
		/// </summary>
		private bool GetTableRange(object[] args)
		{
			if (args.Length != 5) throw new Exception("Ungültige Anzahl Parameter in Funktionsaufruf");
			BPDataset dataset = GetBpDataset(GetString(args[0]));
			if (dataset == null) throw new Exception(string.Format("Tabelle {0} nicht vorhanden", args[0]));
			return dataset.SetRangeFilter(GetString(args[1]), GetString(args[2]), args[3], args[4]);
		}

		#endregion

		#region Meldungen

		private bool SendDebug(string text, int lineNumber)
		{
			if (DebugEvent == null) return true;
			var e = new MessageEventArgs(text, lineNumber, MessageTypeEnum.Debug, Utility.EventIdEnum.Event0000Reserved10000);
			DebugEvent(this, e);
			if (e.Cancel) Cancel = true;
			return !Cancel;
		}

		private void SendMessage(string text, int lineNumber, MessageTypeEnum type)
		{
			MessageEvent?.Invoke(this, new MessageEventArgs(text, lineNumber, type, type == MessageTypeEnum.Error ? Utility.EventIdEnum.Event30001EngineError : Utility.EventIdEnum.Event0000Reserved10000));
		}

		#endregion

		#region Ausdrücke

		private object Evaluate(string expression)
		{
			var parser = new Parser(this, expression);
			object value = parser.ParseOr();
			parser.SkipSpaces();
			if (!parser.AtEnd) throw new Exception(string.Format("Ungültiger Ausdruck bei '{0}'", expression.Substring(parser.Position)));
			return value;
		}

		private static bool IsTrue(object value)
		{
			if (value is bool b) return b;
			throw new Exception(string.Format("Bedingung ergibt keinen Wahrheitswert: '{0}'", value));
		}

		private static string GetString(object value)
		{
			return Utility.GetString(value);
		}

		private static int GetInteger(object value)
		{
			return Convert.ToInt32(Math.Round(ToDecimal(value), MidpointRounding.AwayFromZero));
		}

		private static bool IsNumber(object value)
		{
			return value is int || value is long || value is decimal || value is double || value is float || value is short || value is byte;
		}

		private static decimal ToDecimal(object value)
		{
			if (value == null || value == DBNull.Value) return 0M;
			if (value is bool b) return b ? 1M : 0M;
			if (IsNumber(value)) return Convert.ToDecimal(value);
			string s = value.ToString().Trim();
			if (!s.IsDecimal()) throw new Exception(string.Format("'{0}' ist keine Zahl", s));
			return s.GetDecimal();
		}

		private static object Arithmetic(char op, object a, object b)
		{
			if (op == '+' && (a is string || b is string || a == null || b == null)) return GetString(a) + GetString(b);
			if (a is DateTime || b is DateTime) throw new Exception(string.Format("Operator '{0}' ist für Datumswerte nicht möglich", op));

			bool integers = (a is int || a is long || a is short) && (b is int || b is long || b is short);
			decimal x = ToDecimal(a), y = ToDecimal(b), r;
			switch (op)
			{
				case '+': r = x + y; break;
				case '-': r = x - y; break;
				case '*': r = x * y; break;
				case '%': r = x % y; break;
				default:
					if (y == 0) throw new DivideByZeroException("Division durch 0");
					r = x / y;
					integers = integers && r == Math.Truncate(r);
					break;
			}
			if (integers && r >= int.MinValue && r <= int.MaxValue) return (int)r;
			return r;
		}

		private static bool IsNull(object value)
		{
			return value == null || value == DBNull.Value;
		}

		private static int Compare(object a, object b)
		{
			if (IsNumber(a) && IsNumber(b)) return ToDecimal(a).CompareTo(ToDecimal(b));
			if (IsNumber(a) && b is string sb && sb.IsDecimal()) return ToDecimal(a).CompareTo(ToDecimal(b));
			if (IsNumber(b) && a is string sa && sa.IsDecimal()) return ToDecimal(a).CompareTo(ToDecimal(b));
			if (a is DateTime || b is DateTime)
			{
				object da = a, db = b;
				VarType t = VarType.Date;
				ConvertValue(ref da, ref t, VarType.Date);
				ConvertValue(ref db, ref t, VarType.Date);
				return ((DateTime)da).CompareTo((DateTime)db);
			}
			if (a is bool || b is bool) return Utility.GetBoolean(a).CompareTo(Utility.GetBoolean(b));
			return string.CompareOrdinal(GetString(a), GetString(b));
		}

		private static bool Compare(string op, object a, object b)
		{
			switch (op)
			{
				case "=":
				case "==":
					if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
					return Compare(a, b) == 0;
				case "!=":
				case "<>":
					if (IsNull(a) || IsNull(b)) return !(IsNull(a) && IsNull(b));
					return Compare(a, b) != 0;
				case "<": return Compare(a, b) < 0;
				case ">": return Compare(a, b) > 0;
				case "<=": return Compare(a, b) <= 0;
				case ">=": return Compare(a, b) >= 0;
				case "like": return GetString(a).MatchPattern(GetString(b));
				case "startswith": return GetString(a).StartsWithIgnoreCase(GetString(b));
				case "endswith": return GetString(a).EndsWithIgnoreCase(GetString(b));
			}
			throw new Exception("Unbekannter Operator " + op);
		}

		/// <summary>
		/// Rekursiver Parser für Ausdrücke: or, and, not, Vergleiche, + - , * / %, Vorzeichen, Werte
		/// </summary>
		private class Parser
		{
			private readonly ScriptMachine _machine;
			private readonly string _text;
			public int Position;

			public Parser(ScriptMachine machine, string text)
			{
				_machine = machine;
				_text = text;
			}

			public bool AtEnd => Position >= _text.Length;

			public void SkipSpaces()
			{
				while (!AtEnd && char.IsWhiteSpace(_text[Position])) Position++;
			}

			private bool TryWord(string word)
			{
				SkipSpaces();
				if (string.Compare(_text, Position, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
				int after = Position + word.Length;
				if (after < _text.Length && (char.IsLetterOrDigit(_text[after]) || _text[after] == '_')) return false;
				Position = after;
				return true;
			}

			private bool TrySymbol(string symbol)
			{
				SkipSpaces();
				if (string.CompareOrdinal(_text, Position, symbol, 0, symbol.Length) != 0) return false;
				Position += symbol.Length;
				return true;
			}

			public object ParseOr()
			{
				object left = ParseAnd();
				while (TryWord("or"))
				{
					object right = ParseAnd();
					left = IsTrue(left) | IsTrue(right);
				}
				return left;
			}

			private object ParseAnd()
			{
				object left = ParseNot();
				while (TryWord("and"))
				{
					object right = ParseNot();
					left = IsTrue(left) & IsTrue(right);
				}
				return left;
			}

			private object ParseNot()
			{
				if (TryWord("not")) return !IsTrue(ParseNot());
				return ParseComparison();
			}

			private object ParseComparison()
			{
				object left = ParseAdditive();
				foreach (string op in new[] { "==", "!=", "<>", "<=", ">=", "=", "<", ">" })
				{
					if (TrySymbol(op)) return Compare(op, left, ParseAdditive());
				}
				foreach (string op in new[] { "like", "startswith", "endswith" })
				{
					if (TryWord(op)) return Compare(op, left, ParseAdditive());
				}
				return left;
			}

			private object ParseAdditive()
			{
				object left = ParseMultiplicative();
				while (true)
				{
					if (TrySymbol("+")) left = Arithmetic('+', left, ParseMultiplicative());
					else if (TrySymbol("-")) left = Arithmetic('-', left, ParseMultiplicative());
					else return left;
				}
			}

			private object ParseMultiplicative()
			{
				object left = ParseUnary();
				while (true)
				{
					if (TrySymbol("*")) left = Arithmetic('*', left, ParseUnary());
					else if (TrySymbol("/")) left = Arithmetic('/', left, ParseUnary());
					else if (TrySymbol("%")) left = Arithmetic('%', left, ParseUnary());
					else return left;
				}
			}

			private object ParseUnary()
			{
				if (TrySymbol("-")) return Arithmetic('-', 0, ParseUnary());
				object value = ParsePrimary();
				while (TrySymbol("["))
				{
					object index = ParseOr();
					if (!TrySymbol("]")) throw new Exception("']' fehlt");
					value = GetElement(value, index);
				}
				return value;
			}

			private object ParsePrimary()
			{
				SkipSpaces();
				if (AtEnd) throw new Exception("Ausdruck unvollständig");
				char c = _text[Position];

				if (c == '(')
				{
					Position++;
					object value = ParseOr();
					if (!TrySymbol(")")) throw new Exception("')' fehlt");
					return value;
				}

				if (c == '"')
				{
					var sb = new StringBuilder();
					Position++;
					while (true)
					{
						if (AtEnd) throw new Exception("Anführungszeichen fehlt");
						if (_text[Position] == '"')
						{
							if (Position + 1 < _text.Length && _text[Position + 1] == '"')
							{
								sb.Append('"');
								Position += 2;
								continue;
							}
							Position++;
							return sb.ToString();
						}
						sb.Append(_text[Position++]);
					}
				}

				if (char.IsDigit(c))
				{
					int start = Position;
					while (!AtEnd && (char.IsDigit(_text[Position]) || _text[Position] == '.')) Position++;
					string number = _text.Substring(start, Position - start);
					int i;
					if (int.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out i)) return i;
					return decimal.Parse(number, CultureInfo.InvariantCulture);
				}

				if (char.IsLetter(c) || c == '_' || c == '#')
				{
					int start = Position;
					while (!AtEnd && (char.IsLetterOrDigit(_text[Position]) || _text[Position] == '_' || _text[Position] == '#' || _text[Position] == '.')) Position++;
					string name = _text.Substring(start, Position - start);

					SkipSpaces();
					if (!AtEnd && _text[Position] == '(')
					{
						Position++;
						var args = new List<object>();
						if (!TrySymbol(")"))
						{
							do
							{
								args.Add(ParseOr());
							}
							while (TrySymbol(","));
							if (!TrySymbol(")")) throw new Exception("')' fehlt");
						}
						return _machine.CallFunction(name, args.ToArray());
					}

					switch (name.ToLower())
					{
						case "null": return null;
						case "true": return true;
						case "false": return false;
						case "lastexecutiontimestamp": return _machine._lastExecution;
					}
					// Funktionen ohne Parameter werden auch ohne Klammern aufgerufen (Now, NowDate, cCrLf, cTab)
					IWorkflowFunction function;
					if (!_machine.VariableExists(name) && _machine._functionMain.GetFunction(name.ToLower(), out function)) return _machine.CallFunction(name, new object[0]);
					return _machine.GetVariableValue(name);
				}

				throw new Exception(string.Format("Unerwartetes Zeichen '{0}'", c));
			}
		}

		#endregion
	}
}
