/*
 * Holds a ComboBox whose entries pair an integer with display text; Add wraps both in the private
 * Item, and the list shows only its Text through ToString.
 */
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// 内部値付きのComboBox（項目ごとに表示文字列と内部値を持つ）
    /// </summary>
    public class ComboBoxExt : ComboBox
    {
        private class Item
        {
            public int Value;
            public string Text;
            public override string ToString() { return Text; }
        }

        /// <summary>
        /// 項目の追加
        /// </summary>
        public void Add(int value, string text)
        {
            this.Items.Add(new Item { Value = value, Text = text });
        }

        /// <summary>
        /// 選択中の項目の内部値を取得する
        /// </summary>
        public int GetInternalVal()
        {
            // Needs a selected entry added through Add: with no selection SelectedItem is null and
            // reading Value throws.
            return ((Item)this.SelectedItem).Value;
        }
    }
}
