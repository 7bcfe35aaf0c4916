/*
 * Spins the object about its local up axis by speed degrees each second.
 */
using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    public class SimpleRotator : MonoBehaviour
    {
        public float speed;
        
        private void Update()
        {
            transform.Rotate(Vector3.up, speed * Time.deltaTime);
        }
    }
}
