/*
 * Pairs a display text with a typed value, both fixed at construction.
 */
namespace Telvinia.Data.Base {
  public class ListItem<T> {
    public ListItem(string text, T data) {
      Text = text;
      Data = data;
    }

    public string Text {
      get;
    }

    public T Data {
      get;
    }
  }
}
