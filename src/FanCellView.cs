/*
 * Holds one card view in a fan cell and parents it under the cell's anchor.
 */
using UnityEngine;
using Invert.Data;

public class FanCellView : MonoBehaviour
{
    public CardView      prefabView;
    public CardView      cardView;
    public Transform     anchor;
    public Transform     rotation;
    
    public void CreateView(){
        var cardView = Instantiate(prefabView,Vector3.zero,Quaternion.identity);
        SetView(cardView,false);
    }

    /// <summary>
    /// With isWorldSpace false the view keeps its local position, so a view made at the origin by
    /// CreateView sits on the anchor.
    /// </summary>
    public void SetView(CardView view, bool isWorldSpace = false){
        cardView = view;
        cardView.transform.SetParent(anchor,isWorldSpace);
    }
}
