/*
 * Declares an example graph asset, creatable from Unity's Node Graph/Example asset menu.
 */
using Framework.Graph.Visualize.Core;


[System.Serializable]
[UnityEngine.CreateAssetMenu(fileName = "ExampleGraph", menuName = "Node Graph/Example")]
public class ExampleGraph : LanvaTia.GameKit.QuestSystem.Graph.GraphFSM
{
}
