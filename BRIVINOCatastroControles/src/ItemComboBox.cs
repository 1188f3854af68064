namespace BRIVINO.Catastro.Controles
{
    /// <summary>
    /// Elemento de lista desplegable: guarda un valor y muestra su texto.
    /// </summary>
    public class ItemComboBox<T>
    {
        public T Value { get; private set; }
        public string Text { get; private set; }

        public ItemComboBox(T value, string text)
        {
            Value = value;
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
