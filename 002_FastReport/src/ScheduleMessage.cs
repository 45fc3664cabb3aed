using System;
using App.Messages;
using Localization4;

namespace App.Messages.Schedule
{
    class ScheduleMessage : MessageBase
    {
        public string Title;
        public DateTime StartTime;
        public DateTime EndTime;

        public ScheduleMessage()
        {
        }

        public ScheduleMessage(string a) : base(a)
        {
        }

        public override string Serialize()
        {
            return StringTable.GetString(250864) + Title +
                StringTable.GetString(250910) + StartTime.Year.ToString(StringTable.GetString(250932)) + StartTime.Month.ToString(StringTable.GetString(250940)) + StartTime.Day.ToString(StringTable.GetString(250940)) + StringTable.GetString(83622) + StartTime.Hour.ToString(StringTable.GetString(250940)) + StartTime.Minute.ToString(StringTable.GetString(250940)) + StartTime.Second.ToString(StringTable.GetString(250940)) +
                StringTable.GetString(250948) + EndTime.Year.ToString(StringTable.GetString(250932)) + EndTime.Month.ToString(StringTable.GetString(250940)) + EndTime.Day.ToString(StringTable.GetString(250940)) + StringTable.GetString(83622) + EndTime.Hour.ToString(StringTable.GetString(250940)) + EndTime.Minute.ToString(StringTable.GetString(250940)) + EndTime.Second.ToString(StringTable.GetString(250940)) +
                StringTable.GetString(250968);
        }

        public override void Deserialize(string a)
        {
            string[] lines = a.Split(new string[] { StringTable.GetString(17990) }, StringSplitOptions.RemoveEmptyEntries);
            string start = "";
            string end = "";

            foreach (string line in lines)
            {
                string[] pair = line.Split(new string[] { StringTable.GetString(5016) }, 2, StringSplitOptions.None);
                string key = pair[0];

                if (key == StringTable.GetString(250996))
                    Title = pair[1];
                else if (key == StringTable.GetString(251014))
                    start = pair[1];
                else if (key == StringTable.GetString(251032))
                    end = pair[1];
            }

            StartTime = new DateTime(int.Parse(start.Substring(0, 4)), int.Parse(start.Substring(4, 2)), int.Parse(start.Substring(6, 2)), int.Parse(start.Substring(9, 2)), int.Parse(start.Substring(11, 2)), int.Parse(start.Substring(13, 2)));
            EndTime = new DateTime(int.Parse(end.Substring(0, 4)), int.Parse(end.Substring(4, 2)), int.Parse(end.Substring(6, 2)), int.Parse(end.Substring(9, 2)), int.Parse(end.Substring(11, 2)), int.Parse(end.Substring(13, 2)));
        }
    }
}
