using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Design;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// The context menu of a component: name, edit, clipboard, delete and order items.
    /// </summary>
    public class ComponentBaseMenu : DesignerMenus.DesignerMenuBase
    {
        /// <summary>The item showing the object's name.</summary>
        public ContextMenuItem miName;
        /// <summary>Edit.</summary>
        public ContextMenuItem miEdit;
        /// <summary>Cut.</summary>
        public ContextMenuItem miCut;
        /// <summary>Copy.</summary>
        public ContextMenuItem miCopy;
        /// <summary>Paste.</summary>
        public ContextMenuItem miPaste;
        /// <summary>Delete.</summary>
        public ContextMenuItem miDelete;
        /// <summary>Bring to front.</summary>
        public ContextMenuItem miBringToFront;
        /// <summary>Send to back.</summary>
        public ContextMenuItem miSendToBack;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentBaseMenu"/> class.
        /// </summary>
        public ComponentBaseMenu(Designer designer) : base(designer)
        {
            Base obj = designer.SelectedObjects.Count > 0 ? designer.SelectedObjects[0] : null;
            miName = CreateMenuItem(obj != null ? obj.Name : "");
            miName.Enabled = false;
            miEdit = CreateMenuItem(68, Res.Get("ComponentMenu,Component,Edit"), (s, e) => { if (obj is ComponentBase && ObjectEditors.Invoke(obj as ComponentBase)) designer.SetModified(null, "Change"); });
            miEdit.Visible = designer.cmdEdit.Enabled;
            miCut = CreateMenuItem(5, Res.Get("Designer,Menu,Edit,Cut"), designer.cmdCut.Invoke);
            miCopy = CreateMenuItem(6, Res.Get("Designer,Menu,Edit,Copy"), designer.cmdCopy.Invoke);
            miPaste = CreateMenuItem(7, Res.Get("Designer,Menu,Edit,Paste"), designer.cmdPaste.Invoke);
            miDelete = CreateMenuItem(51, Res.Get("Designer,Menu,Edit,Delete"), designer.cmdDelete.Invoke);
            miBringToFront = CreateMenuItem(14, Res.Get("Designer,Menu,Edit,BringToFront"), designer.cmdBringToFront.Invoke);
            miSendToBack = CreateMenuItem(15, Res.Get("Designer,Menu,Edit,SendToBack"), designer.cmdSendToBack.Invoke);
            Items.AddRange(new BaseItem[] { miName, miEdit, miCut, miCopy, miPaste, miDelete, miBringToFront, miSendToBack });
        }
    }
}
