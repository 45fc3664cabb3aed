/*
 * Creates the image picker dialog and starts the gallery data load it needs. If the shared gallery
 * storage is not loaded yet, the load runs on a BackgroundWorker and form.OnDataLoaded runs when
 * it completes; otherwise OnDataLoaded runs at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors.Designer.Utils;
using System.ComponentModel;

namespace DevExpress.Utils.Design {
    internal static class DXImageEditorFactory {
        public static DXImagePickerForm CreateForm(IServiceProvider serviceProvider, DXImagePickerFormOptions options = null,
         Type propertyType = null, object value = null) {
            // Missing options default to a new options object, and a missing property type
            // defaults to Image.
            var form = new DXAsyncImagePickerForm(options ?? new DXImagePickerFormOptions());
            form.InitServices(serviceProvider, new ResourcePickerUIWrapper(value, propertyType ?? typeof(Image), serviceProvider));
            if(!DXImageGalleryStorage.Default.IsLoaded) {
                var helper = new BackgroundTaskHelper(() => DXImageGalleryStorage.Default.Load(), () => form.OnDataLoaded());
                helper.Start();
            } else {
                form.OnDataLoaded();
            }
            // The picker is topmost only while some open form implements IDesignTimeTopForm.
            form.TopMost = GetTopMost();
            return form;
        }
        static bool GetTopMost() {
            if(AtLeastOneDesignTimeTopFormVisible()) {
                return true;
            }
            else {
                return false;
            }
        }
        static bool AtLeastOneDesignTimeTopFormVisible() {
            foreach(var form in Application.OpenForms) {
                if(form is IDesignTimeTopForm) return true;
            }
            return false;
        }
    }
    internal class BackgroundTaskHelper {
        readonly Action action;
        readonly Action actionFinished;
        readonly BackgroundWorker backgroundWorker;
        public BackgroundTaskHelper(Action action, Action actionFinished) {
            this.action = action;
            this.actionFinished = actionFinished;
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (s, e) => action();
            // RunWorkerCompleted also fires when the action throws, so actionFinished runs either
            // way; under a Windows Forms context it is raised on the thread that called Start.
            backgroundWorker.RunWorkerCompleted += (s, e) => actionFinished();
        }
        public void Start() {
            backgroundWorker.RunWorkerAsync();
        }
    }
}
