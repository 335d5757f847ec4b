using UnityEngine;

/// <summary>
/// Both Unity callbacks here are empty, so attaching this component changes nothing.
/// </summary>
public class LocalizationServices : MonoBehaviour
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
