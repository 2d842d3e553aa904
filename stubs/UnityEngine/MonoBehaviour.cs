// Stand-in for Unity's MonoBehaviour: the base of the game's scripts, whose messages (Awake, Start,
// Update...) the Engine class calls by name, plus Invoke on scaled time; not the engine.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Awake has run (it runs once, when the object is first active in the scene).
		/// </summary>
		internal bool awoken;

		/// <summary>
		/// Start has run.
		/// </summary>
		internal bool started;

		/// <summary>
		/// OnEnable has run with no OnDisable since: the behaviour takes part in the frame.
		/// </summary>
		internal bool running;

		/// <summary>
		/// Calls the named instance method (any access level) after delay seconds of scaled time.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}
	}
}
