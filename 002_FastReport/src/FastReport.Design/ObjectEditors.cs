using System;
using System.Collections.Generic;

namespace FastReport.Design
{
    /// <summary>
    /// The editors the page view opens on double-click, by object type.
    /// </summary>
    public static class ObjectEditors
    {
        private static readonly Dictionary<Type, Func<ComponentBase, bool>> editors = new Dictionary<Type, Func<ComponentBase, bool>>();

        static ObjectEditors()
        {
            Register(typeof(TextObject), obj =>
            {
                TextObject text = (TextObject)obj;
                using (ExpressionEditors.BracketExpressionEditor form = new ExpressionEditors.BracketExpressionEditor(text.Report))
                {
                    form.ExpressionText = text.Text;
                    form.Brackets = text.Brackets;
                    if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return false;
                    text.Text = form.ExpressionText;
                    return true;
                }
            });
            Register(typeof(FastReport.Barcode.BarcodeObject), obj =>
            {
                FastReport.Barcode.BarcodeObject barcode = (FastReport.Barcode.BarcodeObject)obj;
                using (FastReport.Forms.BarcodeEditorForm form = new FastReport.Forms.BarcodeEditorForm(barcode.Text, barcode.Report,
                    barcode.Brackets, barcode.Barcode is FastReport.Barcode.BarcodeQR))
                {
                    if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return false;
                    barcode.Text = form.result;
                    return true;
                }
            });
            Register(typeof(PictureObject), obj =>
            {
                using (PictureEditing.PictureObjectEditorForm form = new PictureEditing.PictureObjectEditorForm((PictureObject)obj))
                    return form.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            });
            Register(typeof(FastReport.Gauge.GaugeObject), obj =>
            {
                using (GaugeEditing.GaugeEditorForm form = new GaugeEditing.GaugeEditorForm((FastReport.Gauge.GaugeObject)obj))
                    return form.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            });
            Register(typeof(FastReport.Map.MapObject), obj =>
            {
                FastReport.Map.MapObject copy = (FastReport.Map.MapObject)obj.Clone();
                using (MapLayerEditor.MapLayersDialog form = new MapLayerEditor.MapLayersDialog(copy))
                {
                    if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return false;
                    obj.AssignAll(copy);
                    return true;
                }
            });
            Register(typeof(FastReport.SVG.SVGObject), obj =>
            {
                using (SvgImageEditor.SvgImageEditorForm form = new SvgImageEditor.SvgImageEditorForm((FastReport.SVG.SVGObject)obj.Clone()))
                {
                    if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return false;
                    obj.Assign(form.Svg);
                    return true;
                }
            });
        }

        /// <summary>
        /// Registers the editor of an object type; it returns true when it changed the object.
        /// </summary>
        public static void Register(Type objectType, Func<ComponentBase, bool> editor)
        {
            editors[objectType] = editor;
        }

        /// <summary>
        /// Determines whether an editor is registered for the object's type or one of its ancestor types.
        /// </summary>
        public static bool HasEditor(ComponentBase obj)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
                if (editors.ContainsKey(type))
                    return true;
            return false;
        }

        /// <summary>
        /// Opens the editor of the object's type or of its nearest ancestor type; returns true when the object changed.
        /// </summary>
        public static bool Invoke(ComponentBase obj)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                Func<ComponentBase, bool> editor;
                if (editors.TryGetValue(type, out editor))
                    return editor(obj);
            }
            return false;
        }
    }
}
