using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour; kept as a component marker.
/// </summary>
public class ResetButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
