/*
 * Edit-mode tool: ticking assign gives each listed MeshFilter a random mesh from the first four
 * entries of treesMesh, then clears the flag.
 */
using UnityEngine;
[ExecuteInEditMode]
public class TreesAsigner : MonoBehaviour
{
    public MeshFilter[] trees;

    public Mesh[] treesMesh;


    public bool assign;

    void Update()
    {
        if (assign)
        {
            foreach (MeshFilter m in trees)
            {
                m.mesh = treesMesh[Random.Range(0, 4)];
            }
            assign = false;
        }
    }
}
