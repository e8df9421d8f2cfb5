// Stand-in for the EZ GUI kit's PackedSprite: an animated sprite; the game only finds it and uses
// its GameObject's renderer.
using System;
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
}
