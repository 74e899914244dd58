/*
 * Serializable message text paired with an id, as Door passes to Writer.WriteThis.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class WriterContent {
  public string content;
  public string id = "Id";

  public WriterContent(string _content, string _id) {
    id      = _id;
    content = _content;
  }
}
