/*
 * On Start, merges the meshes of this object and all its children into one new mesh in this
 * object's local space. It then assigns that mesh to this object's MeshFilter, adding the
 * component first if it is missing.
 */
using UnityEngine;

public class GarnozoMergeMesh : MonoBehaviour
{
    void Start()
    {
        MergeMesh();
    }
    void MergeMesh()
    {
        MeshFilter[] meshfilter = GetComponentsInChildren<MeshFilter>();   //获取当前物体以及所有子物体    
        CombineInstance[] combineInstance = new CombineInstance[meshfilter.Length];   //创建所有子物体网格总和的空间
        for (int i = 0; i < meshfilter.Length; i++)
        {
            combineInstance[i].mesh = meshfilter[i].sharedMesh;    //获取子物体网格
            // Child-to-world and then world-to-this-object, so each piece keeps its world
            // placement when drawn under this transform.
            combineInstance[i].transform = transform.worldToLocalMatrix * meshfilter[i].transform.localToWorldMatrix;    // 获取变换矩阵，将子物体转换为本物体坐标
        }
        var mesh = new Mesh();                 //预设一个最终的网格
        mesh.CombineMeshes(combineInstance);    //合并所有子物体的网格
        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter == null) filter = this.gameObject.AddComponent<MeshFilter>();
        filter.sharedMesh = mesh;    //将合并后的网格给父物体上的网格过滤器进行显示
    }

}
