using UnityEngine;

public class CamaraControler : MonoBehaviour
{
    //Variables Configurables
    public float speed = 0.5f;

    public Transform target;
    public Vector3 offset;

    //Funcion que sirve para seguir al target linealmente
    private void LateUpdate()
    {
        // Runs after all Update calls so it follows the target's position for this frame; depth is
        // set to 0.
        offset = target.position;
        offset.z = 0;
        transform.position = offset;
    }
}
