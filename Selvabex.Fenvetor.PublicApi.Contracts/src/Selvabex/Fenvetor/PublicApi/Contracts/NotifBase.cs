/*
 * Notifications default their Id and text to the runtime class name.
 */
namespace Selvabex.Fenvetor.PublicApi.Contracts
{
  [System.Serializable]
  public class NotifBase
  {
    public string Id { get; set; }
    public NotifBase()
    {
      // GetType yields the most-derived subclass, not NotifBase.
      Id = GetType().Name;
    }
    public override string ToString()
    {
      return "Notification: " + GetType().Name;
    }
  }
}
