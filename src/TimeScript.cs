/*
 * An empty script; Program.Build puts it on the Episode1 object named TimeScript.
 */
using UnityEngine;

public class TimeScript : MonoBehaviour
{
}
