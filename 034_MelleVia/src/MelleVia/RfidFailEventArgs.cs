/*
 * Carries a failure to event handlers: the error, the command that failed (null when built through
 * the first constructor), the affected tags, and a Handled flag that handlers may set.
 */
using System;

namespace MelleVia
{
  public class RfidFailEventArgs
  {
    public RfidFailEventArgs(Exception error, params RfidTag[] tags)
      : this(null, error, tags)
    { }

    public RfidFailEventArgs(RfidCommand command, Exception error, params RfidTag[] tags)
    {
      this.command = command;
      this.error = error;
      // An explicit null tags argument becomes an empty array, so Tags is never null.
      if (tags == null)
      {
        this.tags = new RfidTag[0];
      }
      else
      {
        this.tags = tags;
      }
    }

    private RfidCommand command;
    public RfidCommand Command { get { return this.command; } }
    private Exception error;
    public Exception Error { get { return this.error; } }

    bool handled;
    public bool Handled
    {
      get
      {
        return this.handled;
      }
      set
      {
        this.handled = value;
      }
    }

    RfidTag[] tags;
    public RfidTag[] Tags
    {
      get
      {
        return this.tags;
      }
    }
  }
}
