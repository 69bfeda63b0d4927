using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class TelnetWorker
    {
        public bool TelnetEnabled() { return false; }
        public int TelnetDXDataSource() { return 0; }
        public bool TelnetKeepAliveEnabled() { return false; }
        public void IncrementKeepAliveCounter() { }
        public void OpenTelnet() { }
        public void CloseTelnet() { }
        public void StartDXSpottingFormInvisibly() { }
        public void ShowDXSpottingForm() { }
    }
}
