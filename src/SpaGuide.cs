/*
 * Hides itself on Start; InitState then shows every icon in m_Icons except those at the listed
 * indices, and a null list leaves everything unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpaGuide : MonoBehaviour
{
    [SerializeField] private List<GameObject> m_Icons;
    
    // Use this for initialization
    void Start()
    {
        this.gameObject.SetActive(false);
    }

    public void InitState(List<int> list)
    {
        if (list == null)
        {
            return;
        }
        
        // Resetting all icons first means icons hidden by an earlier call reappear unless listed
        // again.
        foreach (var icon in m_Icons)
        {
            icon.SetActive(true);
        }

        foreach (var index in list)
        {
            m_Icons[index].SetActive(false);
        }
    }
}
