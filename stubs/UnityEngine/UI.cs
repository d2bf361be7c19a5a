// Stand-in for Unity's UI and event-system namespaces: only the text the rate-me prompt fills in,
// and the event system a scene holds.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}
