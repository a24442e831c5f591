/*
 * Declares access to one record by field name: untyped and typed getters, a null check, image
 * lookups by picture, file and hash, a setter, and Update or CancelEditMode to end an edit.
 */
using System;
using System.Drawing;

namespace WorkflowData {
    public interface IDataClass {
        bool IsImage(string FieldName);
        Image GetImage(string FieldName);
        string GetImageFile(string FieldName);
        string GetImageHash(string FieldName);
        bool Update();
        void CancelEditMode();
        object GetValue(string FieldName);
        string GetValueString(string FieldName);
        string GetRtfText(string FieldName);
        int GetValueInt(string FieldName);
        decimal GetValueDecimal(string FieldName);
        DateTime GetValueDateTime(string FieldName);
        bool GetValueBoolean(string FieldName);
        bool IsNull(string FieldName);
        void SetValue(string FieldName, object Value);
    }
}
