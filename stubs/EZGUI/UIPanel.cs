// Stand-in for the EZ GUI kit's UIPanel: the ordinary panel; all its behaviour is in UIPanelBase.
using System;
using UnityEngine;

public class UIPanel : UIPanelBase
{
}
