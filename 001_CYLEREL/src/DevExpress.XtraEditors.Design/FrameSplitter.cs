using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Design {
	public class FrameSplitter : Splitter {
		int pendingPosition = -1;
		public new int SplitPosition {
			get { return pendingPosition >= 0 ? pendingPosition : base.SplitPosition; }
			set {
				if(IsHandleCreated)
					base.SplitPosition = value;
				else
					pendingPosition = value;
			}
		}
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			if(pendingPosition >= 0)
				BeginInvoke(new Action(() => {
					base.SplitPosition = pendingPosition;
					pendingPosition = -1;
				}));
		}
	}
}
