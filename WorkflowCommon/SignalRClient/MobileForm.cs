/*
 * Builds flat, serializable descriptions of form controls from WorkFormData objects, plus a few
 * small message classes. MobileFormDetail takes a MobileFormMain, loads its file through
 * WorkForm.LoadWorkForm and wraps each control in a MobileFormControl. That control's constructor
 * copies the common properties and fills at most one type-specific data object, chosen by
 * ControlType. Per-layout overrides of position, size, text and font are then applied on top.
 * Button and picture images that name local files are read and embedded as base64 text, while
 * names starting with http are kept only as paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using BraroTro;
using WorkflowData;

namespace WorkflowCommon.SignalRClient
{
    /// <summary>
    /// One control of a form in flat form: shared geometry, font and color fields, plus one
    /// optional type-specific data object.
    /// </summary>
    [Serializable]
    public class MobileFormControl
    {
        /// <summary>
        /// Starts as a fresh random Guid, but the converting constructor replaces it with the
        /// source control's id, so it matches the id that LoadLayoutData uses for layout lookups.
        /// </summary>
        public Guid IdControl { get; set; }
        public int LocationX { get; set; }
        public int LocationY { get; set; }
        public int SizeWidth { get; set; }
        public int SizeHeight { get; set; }
        public bool IsVisible { get; set; }
        public WorkFormControlTypeEnum ControlType { get; set; }
        public string Text { get; set; }
        public string Name { get; set; }
        public string BackColor { get; set; }
        public int TabIndex { get; set; }
        /// <summary>
        /// The font fields stay at 0, false, false and null when neither the source control nor its
        /// layout entry has a font string.
        /// </summary>
        public float FontSize { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public string FontFamily { get; set; }
        /// <summary>
        /// Name and control type separated by a tab, e.g. "btnOk \tButton"; ToString returns this
        /// too.
        /// </summary>
        public string DisplayValue => $"{Name} \t{ControlType}";
        public string Group { get; set; }
        public string ButtonFunction { get; set; }
        public string ButtonImageControl { get; set; }
        /// <summary>
        /// Defaults to Left; only the TextBox, Label and ComboBox cases copy an alignment from the
        /// source.
        /// </summary>
        public TextAlignEnum TextAlign { get; set; }
        /// <summary>
        /// Defaults to true and is only recomputed for Button, Picture, ComboBox and DataGridView,
        /// so every other control type reports true.
        /// </summary>
        public bool HasScript { get; set; }

        /// <summary>
        /// These slots use this namespace's WF classes, not the WorkflowData ones with the same
        /// names, which is why the constructor qualifies the source casts. At most one slot is set,
        /// matching ControlType.
        /// </summary>
        public WFButton ButtonData { get; set; }
        public WFTextBox TextBoxData { get; set; }
        public WFCheckBox CheckBoxData { get; set; }
        public WFPicture PictureData { get; set; }
        public WFDataGridView DataGridViewData { get; set; }
        public WFComboBox ComboBoxData { get; set; }
        public WFDateTimePicker DateTimePickerData { get; set; }
        public WFCalendar CalendarData { get; set; }
        public WFOpenFileDialog OpenFileDialogData { get; set; }

        public MobileFormControl()
        {
            IdControl = Guid.NewGuid();
            Text = string.Empty;
            Name = string.Empty;
            Group = string.Empty;
            IsVisible = true;
            TextAlign = TextAlignEnum.Left;
            HasScript = true;

            ButtonData = null;
            TextBoxData = null;
            CheckBoxData = null;
            PictureData = null;
            DataGridViewData = null;
            ComboBoxData = null;
            DateTimePickerData = null;
            CalendarData = null;
            OpenFileDialogData = null;
        }

        /// <summary>
        /// Chains to the default constructor first, so anything not copied keeps its default. Each
        /// case casts ctrl to the WorkflowData subclass for its ControlType; if the runtime type
        /// does not match, the InvalidCastException reaches the caller. Types with no case get no
        /// data object.
        /// </summary>
        public MobileFormControl(WorkFormData ctrl)
            : this()
        {
            ControlType = ctrl.ControlType;
            IdControl = ctrl.IdControl;
            Name = ctrl.Name;
            BackColor = ctrl.BackColor;
            ControlType = ctrl.ControlType;
            IsVisible = ctrl.IsVisible;
            Group = ctrl.Group;

            // The font string is parsed only when present; layout data may later overwrite these
            // values.
            if (ctrl.Font != null)
            {
                Font font = Utility.GetFontFromString(ctrl.Font);
                FontSize = font.Size;
                FontBold = font.Bold;
                FontItalic = font.Italic;
                FontFamily = font.FontFamily.Name;
            }

            LocationX = ctrl.Location.X;
            LocationY = ctrl.Location.Y;
            SizeWidth = ctrl.Size.Width;
            SizeHeight = ctrl.Size.Height;
            TabIndex = ctrl.TabIndex;
            Text = ctrl.Text;



            // The switch reads the ControlType property that was just copied from ctrl, so the
            // source's own value selects the case.
            switch (ControlType)
            {
                case WorkFormControlTypeEnum.TextBox:
                    var tb = (WorkflowData.WFTextBox)ctrl;
                    TextBoxData = new WFTextBox
                    {
                        ExitCode = tb.ExitCode,
                        MaxLength = tb.MaxLength,
                        Multiline = tb.Multiline,
                        ReadOnly = tb.ReadOnly,
                        WordWrap = tb.WordWrap,
                        KeyboardType = tb.KeyboardType,
                        DisableKeyboard = tb.DisableKeyboard
                    };
                    TextAlign = tb.TextAlign;
                    break;

                case WorkFormControlTypeEnum.Label:
                    TextAlign = ((WFLabel)ctrl).TextAlign;
                    break;

                case WorkFormControlTypeEnum.Button:
                    WorkflowData.WFButton btn = (WorkflowData.WFButton)ctrl;
                    // A button counts as scripted only when its Command has text.
                    HasScript = btn.Command.HasText();
                    ButtonFunction = btn.Function.ToString();
                    ButtonImageControl = btn.ImageControl;
                    ButtonData = new WFButton
                    {
                        ButtonFunction = btn.Function.ToString(),
                        ButtonImageControl = btn.ImageControl,
                        ImageFile = btn.ImageFileMobile,
                        PictureCompression = btn.PictureCompression,
                        PictureSize = btn.PictureSize,
                        PictureMaxWidthHeight = btn.PictureMaxWidthHeight
                    };
                    // Only non-empty image names that do not start with http (any case) are loaded
                    // and embedded; URL images travel as ImageFile alone.
                    if (btn.ImageFileMobile.HasText() && !btn.ImageFileMobile.StartsWithIgnoreCase("http"))
                    {
                        try
                        {
                            // Relative names are resolved against Settings.WorkingDirectory, e.g.
                            // "img\ok.png" becomes WorkingDirectory combined with "img\ok.png";
                            // rooted paths are used unchanged.
                            string fn = Path.IsPathRooted(btn.ImageFileMobile) ? btn.ImageFileMobile : Path.Combine(Settings.WorkingDirectory, btn.ImageFileMobile);
                            ButtonData.ImageBase64 = Utility.GetBase64StringFromImage(fn);
                        }
                        catch (Exception ex)
                        {
                            // A failed load is logged and conversion continues, leaving
                            // ButtonData.ImageBase64 null.
                            Utility.LogError(ex, "Error Loading Image File: " + btn.ImageFileMobile);
                        }
                    }
                    break;

                case WorkFormControlTypeEnum.CheckBox:
                    var cb = (WorkflowData.WFCheckBox)ctrl;
                    CheckBoxData = new WFCheckBox
                    {
                        Checked = cb.Checked
                    };
                    break;

                case WorkFormControlTypeEnum.Picture:
                    var pic = (WorkflowData.WFPicture)ctrl;
                    HasScript = pic.Command.HasText();
                    PictureData = new WFPicture
                    {
                        PicureControlType = pic.PictureControlType.ToString(),
                        AutoSize = pic.AutoSize,
                        BorderStyle = pic.BorderStyle,
                        ImageFile = pic.ImageFile,
                        ImageLayout = pic.ImageLayout
                    };

                    // Unlike the button case, the picture path is passed as given, without
                    // combining it with the working directory. On failure, ImageBase64 keeps the
                    // empty string set by the WFPicture constructor.
                    if (pic.ImageFile != null && pic.ImageFile != String.Empty && !pic.ImageFile.StartsWithIgnoreCase("http"))
                    {
                        try
                        {
                            PictureData.ImageBase64 = Utility.GetBase64StringFromImage(pic.ImageFile);
                        }
                        catch (Exception ex)
                        {
                            Utility.LogError(ex, "Error Loading Image File: " + pic.ImageFile);
                        }
                    }
                    break;

                case WorkFormControlTypeEnum.DataGridView:
                    var dgv = (WorkflowData.WFDataGridView)ctrl;
                    HasScript = dgv.SelectButtonScript.HasText();
                    // ShowHeader is read through a cast to the WorkFormData base type, not from
                    // the grid subclass.
                    DataGridViewData = new WFDataGridView
                    {
                        Columns = dgv.Columns,
                        SelectButton = dgv.SelectButton,
                        SelectButtonPosition = dgv.SelectButtonPosition,
                        SelectButtonText = dgv.SelectButtonText,
                        SelectButtonWidth = dgv.SelectButtonWidth,
                        SelectionActive = dgv.SelectionActive,
                        RowHeight = dgv.RowHeight,
                        ShowHeader = ((WorkFormData)dgv).ShowHeader
                    };
                    break;

                case WorkFormControlTypeEnum.ComboBox:
                    var cc = (WorkflowData.WFComboBox)ctrl;
                    HasScript = cc.Command.HasText();
                    ComboBoxData = new WFComboBox
                    {
                        DropDownHeight = cc.DropDownHeight,
                        DropDownStyle = cc.DropDownStyle,
                        DropDownWidth = cc.DropDownWidth,
                        AutoCompleteMode = cc.AutoCompleteMode,
                        Items = cc.Items
                    };
                    TextAlign = cc.TextAlign;
                    break;

                case WorkFormControlTypeEnum.DateTimePicker:
                    var dtp = (WorkflowData.WFDateTimePicker)ctrl;
                    DateTimePickerData = new WFDateTimePicker
                    {
                        CustomFormat = dtp.CustomFormat,
                        Format = dtp.Format,
                        ShowToday = dtp.ShowToday,
                        ShowWeekNumbers = dtp.ShowWeekNumbers,
                        Value = dtp.Value
                    };
                    break;

                case WorkFormControlTypeEnum.Calendar:
                    var wfc = (WorkflowData.WFCalendar)ctrl;
                    CalendarData = new WFCalendar
                    {
                        ShowToday = wfc.ShowToday,
                        ShowWeekNumbers = wfc.ShowWeekNumbers,
                        Value = wfc.Value
                    };
                    break;

                case WorkFormControlTypeEnum.OpenFileDialog:
                    var ofd = (WorkflowData.WFOpenFileDialog)ctrl;
                    OpenFileDialogData = new WFOpenFileDialog
                    {
                        Filename = ofd.Filename,
                        Filter = ofd.Filter,
                        InitialDirectory = ofd.InitialDirectory
                    };
                    break;
            }
        }
        
        /// <summary>
        /// Used wherever the control is shown as text, for example in list displays.
        /// </summary>
        public override string ToString()
        {
            return DisplayValue;
        }

        /// <summary>
        /// Turns the stored color string back into a Color, or returns DefaultColor when there is
        /// nothing usable.
        /// </summary>
        public Color GetBackColor(Color DefaultColor)
        {
            try
            {
                // Null, empty, "Control", "Window" and the two listed numeric strings are all
                // treated as no color and yield DefaultColor.
                if (BackColor != null && BackColor != String.Empty && BackColor != "Control" && BackColor != "Window" && BackColor != "-986896" && BackColor != "-1")
                {
                    // Numeric strings go through Color.FromArgb as a packed ARGB integer, and
                    // anything else is treated as a color name.
                    if (BackColor.IsInteger())
                        return Color.FromArgb(BackColor.GetInteger());
                    else
                        return Color.FromName(BackColor);
                }
                else
                    return DefaultColor;
            }
            catch
            {
                // Any exception thrown while parsing also falls back to DefaultColor, so this
                // method does not throw on bad input.
                return DefaultColor;
            }
        }
    }

    /// <summary>
    /// Button-specific data. Function and image control are copied here as well as onto
    /// MobileFormControl itself.
    /// </summary>
    public class WFButton
    {
        public string ButtonFunction { get; set; }
        public string ButtonImageControl { get; set; }

        public string ImageFile { get; set; } //for mobile button with image
        public string ImageBase64 { get; set; }
        /// <summary>
        /// The converting constructor never sets this, so it keeps the default value of
        /// PictureLocation.
        /// </summary>
        public PictureLocation ImageLocation { get; set; }

        public int PictureCompression { get; set; }
        public int PictureSize { get; set; }
        public int PictureMaxWidthHeight { get; set; }
        public WFButton()
        {
        }
    }

    /// <summary>
    /// Text box options; these defaults apply only when the object is built outside the converting
    /// constructor.
    /// </summary>
    public class WFTextBox
    {
        public bool Multiline { get; set; }
        public String ExitCode { get; set; }
        public bool ReadOnly { get; set; }
        public bool WordWrap { get; set; }
        public int MaxLength { get; set; }
        public KeyboardTypeEnum KeyboardType { get; set; }
        public bool DisableKeyboard { get; set; }
        public WFTextBox()
        {
            Multiline = false;
            ExitCode = String.Empty;
            ReadOnly = false;
            WordWrap = true;
            MaxLength = 0;
            KeyboardType = KeyboardTypeEnum.Default;
            DisableKeyboard = false;
        }
    }

    public class WFCheckBox
    {
        public bool Checked { get; set; }
        public WFCheckBox()
        {
            Checked = false;
        }
    }

    public class WFOpenFileDialog
    {
        public string Filename { get; set; }
        public String Filter { get; set; }
        public String InitialDirectory { get; set; }

        public WFOpenFileDialog()
        {
            Filename = String.Empty;
            Filter = String.Empty;
            InitialDirectory = String.Empty;
        }
    }

    /// <summary>
    /// Picture data, where PicureControlType holds the source enum's name as text and defaults to
    /// "Image".
    /// </summary>
    public class WFPicture
    {
        public string ImageFile { get; set; }
        public bool AutoSize { get; set; }
        public ImageLayoutEnum ImageLayout { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public String ImageBase64 { get; set; }
        public String PicureControlType { get; set; }

        public WFPicture()
        {
            ImageFile = String.Empty;
            AutoSize = false;
            // Stretch layout and an empty ImageBase64 are the values kept when no image could be
            // embedded.
            ImageLayout = ImageLayoutEnum.Stretch;
            ImageBase64 = String.Empty;
            PicureControlType = "Image";
        }
    }

    /// <summary>
    /// Grid data, defaulting to a left-side "Select" button 60 wide, RowHeight 0, a visible header
    /// and an empty column list.
    /// </summary>
    public class WFDataGridView
    {
        public List<WFDataGridViewColumn> Columns { get; set; }
        public bool SelectButton { get; set; }
        public bool SelectionActive { get; set; }
        public string SelectButtonText { get; set; }
        public int SelectButtonWidth { get; set; }
        public int RowHeight { get; set; }
        public bool ShowHeader { get; set; }
        public ButtonPositionEnum SelectButtonPosition { get; set; }
        public WFDataGridView()
        {
            Columns = new List<WFDataGridViewColumn>();
            SelectButton = false;
            SelectionActive = false;
            SelectButtonText = "Select";
            SelectButtonWidth = 60;
            RowHeight = 0;
            SelectButtonPosition = ButtonPositionEnum.Left;
            ShowHeader = true;
        }
    }

    public class WFComboBox
    {
        /// <summary>
        /// Items is a single string, not a list, copied unchanged from the source combo box.
        /// </summary>
        public string Items { get; set; }
        public int DropDownHeight { get; set; }
        public DropDownStyleEnum DropDownStyle { get; set; }
        public int DropDownWidth { get; set; }
        public AutoCompleteModeEnum AutoCompleteMode { get; set; }
        public WFComboBox()
        {
            Items = String.Empty;
        }
    }

    public class WFDateTimePicker
    {
        public DateTimeFormatEnum Format { get; set; }
        public String CustomFormat { get; set; }
        public DateTime Value { get; set; }
        public bool ShowToday { get; set; }
        public bool ShowWeekNumbers { get; set; }
        public WFDateTimePicker()
        {
            Format = DateTimeFormatEnum.Long;
            CustomFormat = String.Empty;
            // DateTime.Now is taken when the object is built; the converting constructor
            // overwrites it with the source value.
            Value = DateTime.Now;
        }
    }

    public class WFCalendar
    {
        public DateTime Value { get; set; }

        public bool ShowToday { get; set; }

        public bool ShowWeekNumbers { get; set; }

        public WFCalendar()
        {
            // Calendars default to showing today without week numbers; Value is again the
            // construction time until overwritten.
            ShowToday = true;
            ShowWeekNumbers = false;
            Value = DateTime.Now;
        }
    }

    /// <summary>
    /// A full form: the header fields inherited from MobileFormMain, the converted controls and the
    /// form's default groups.
    /// </summary>
    public class MobileFormDetail : MobileFormMain
    {
        public int Width { get; set; }

        public List<MobileFormControl> Controls { get; set; }
        public List<string> DefaultGroups { get; set; }

        /// <summary>
        /// The form this detail was built from. LoadData reads its Layout, so it must be set, which
        /// only the MobileFormMain constructor does.
        /// </summary>
        MobileFormMain _form = null;

        public MobileFormDetail()
        {
            Controls = new List<MobileFormControl>();
            Width = 0;
        }

        /// <summary>
        /// Copies the header fields, then loads the controls straight away from form.Filename.
        /// </summary>
        public MobileFormDetail(MobileFormMain form)
            : this()
        {
            _form = form;
            Name = form.Name;
            Description = form.Description;
            Filename = form.Filename;
            LoadData(Filename);
            Width = 0;
        }

        /// <summary>
        /// Appends one converted control per WorkForm control, applying the form's layout overrides
        /// to each. Calling it again appends duplicates, because Controls is never cleared.
        /// </summary>
        public void LoadData(string filename)
        {
            // A missing file is not an error: Controls stays empty and DefaultGroups stays null.
            if (!File.Exists(filename))
                return;

            // A null Layout is replaced on the caller's MobileFormMain object itself, not on a
            // copy.
            if (_form.Layout == null)
                _form.Layout = String.Empty;

            // The layout name is compared lowercased, so "Default" in any case means no layout,
            // and other names reach LayoutGetData in lowercase.
            string layoutName = _form.Layout.ToLower();

            if (layoutName == "default")
                layoutName = string.Empty;

            WorkForm wf = WorkForm.LoadWorkForm(filename);

            foreach (WorkFormData ctrl in wf.Controls)
            {
                MobileFormControl control = new MobileFormControl(ctrl);
                LoadLayoutData(layoutName, wf, ctrl, control);

                Controls.Add(control);
            }

            DefaultGroups = wf.DefaultGroups;

            // The name stored in the file replaces the one taken from MobileFormMain unless it is
            // the empty string.
            if (wf.Name != String.Empty)
                Name = wf.Name;
        }

        /// <summary>
        /// Overrides position, size, text and font from the named layout; an empty layoutName or a
        /// missing entry leaves the base values.
        /// </summary>
        private static void LoadLayoutData(string layoutName, WorkForm wf, WorkFormData ctrl, MobileFormControl control)
        {
            if(layoutName != String.Empty)
            {
                WorkFormLayoutData wfld = wf.LayoutGetData(layoutName, ctrl.IdControl);
                if (wfld != null)
                {
                    control.LocationX = wfld.Location.X;
                    control.LocationY = wfld.Location.Y;
                    control.SizeHeight = wfld.Size.Height;
                    control.SizeWidth = wfld.Size.Width;
                    // Text is replaced even when the layout entry's text is empty, so a layout can
                    // blank a label.
                    control.Text = wfld.Text;

                    // Font is overridden only when the layout stores one; otherwise the base
                    // control's font fields stay.
                    if (wfld.Font != null)
                    {
                        Font font = Utility.GetFontFromString(wfld.Font);
                        control.FontSize = font.Size;
                        control.FontBold = font.Bold;
                        control.FontItalic = font.Italic;
                        control.FontFamily = font.FontFamily.Name;
                    }

                }
            }

        }

    }

    /// <summary>
    /// Header of a form, used both as the input to MobileFormDetail and as its base class.
    /// </summary>
    public class MobileFormMain
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Filename { get; set; }
        public string Layout { get; set; }
        public string ImageBase64 { get; set; }
        public bool IsAutostart { get; set; }
        public bool Exclusiv { get; set; }


        public MobileFormMain()
        {
            Name = string.Empty;
            Description = string.Empty;
            Filename = string.Empty;
            ImageBase64 = string.Empty;
            IsAutostart = false;
            Exclusiv = false;
        }
    }

    /// <summary>
    /// Progress report for a running workflow trigger; StartTime may be null.
    /// </summary>
    public class ProgressMessageData
    {
        public string WorkflowName { get; set; }
        public string TriggerName { get; set; }
        public int Progress { get; set; }
        public int MaxValue { get; set; }
        public DateTime? StartTime { get; set; }

        public ProgressMessageData()
        {
        }

        /// <summary>
        /// Copies the arguments one-to-one; Progress is not checked against MaxValue.
        /// </summary>
        public ProgressMessageData(string workflowName, string triggerName, int progress, int maxValue, DateTime? startTime)
        {
            WorkflowName = workflowName;
            TriggerName = triggerName;
            Progress = progress;
            MaxValue = maxValue;
            StartTime = startTime;
        }
    }

    /// <summary>
    /// A command name paired with a payload held as XML text.
    /// </summary>
    public class UiCommandData
    {
        public String Command { get; set; }
        public String XmlData { get; set; }

        public UiCommandData()
        {

        }
    }

    /// <summary>
    /// A free-text message tagged with the name of its workflow.
    /// </summary>
    public class WorkerMessageData
    {
        public string WorkflowName { get; set; }
        public string Text { get; set; }

        public WorkerMessageData()
        {
        }

        public WorkerMessageData(string workflowName, string text)
        {
            WorkflowName = workflowName;
            Text = text;
        }
    }
}
