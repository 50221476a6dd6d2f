/*
 * Plain text that Program.Label reads when no Text is found.
 */
using UnityEngine;

public class MLabel : MonoBehaviour
{
    public string text;
}
