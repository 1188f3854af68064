using System;

namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// Event data that carries a single settable ButtonName string, defaulting to null.
    /// </summary>
    public class ButtonClickEventArgs : EventArgs
    {
        public string ButtonName { get; set; }

    }
}
