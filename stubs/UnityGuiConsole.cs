// Stand-in for UnityGuiConsole, the on-screen log console added when Debuger.EnableLog is set; with
// nothing drawn here it shows nothing.
using UnityEngine;

public class UnityGuiConsole : MonoBehaviour
{
}
