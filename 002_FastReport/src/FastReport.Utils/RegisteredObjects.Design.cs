using FastReport.Dialog;

namespace FastReport.Utils
{
    public static partial class RegisteredObjects
    {
        static RegisteredObjects()
        {
            Objects.Add(new ObjectInfo(typeof(ReportPage), 135));
            Objects.Add(new ObjectInfo(typeof(DialogPage), 136));
            Objects.Add(new ObjectInfo(typeof(TextObject), 102));
            Objects.Add(new ObjectInfo(typeof(PictureObject), 103));
            Objects.Add(new ObjectInfo(typeof(LineObject), 105));
            Objects.Add(new ObjectInfo(typeof(ShapeObject), 108));
            Objects.Add(new ObjectInfo(typeof(CheckBoxObject), 124));
        }
    }
}
