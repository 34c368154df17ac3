/*
 * Holds inspector references for a path: its parent object, two flags, two cameras and a
 * LineRenderer.
 */
using UnityEngine;

public class DanceSelectSkillPathControl : MonoBehaviour
{
    public GameObject parthParent;
    public bool generatePath;
    public bool uiPath;
    public Camera mainCamera;
    public Camera uiCamera;
    public LineRenderer lineRender;

    void Start()
    {

    }
}
