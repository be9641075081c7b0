// Stand-in for the bike's motorcycle controller, outside code that is not here: the script only
// switches it off through enabled.
using UnityEngine;

public class RMCRealisticMotorcycleController : MonoBehaviour {
}
