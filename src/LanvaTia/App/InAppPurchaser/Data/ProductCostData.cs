/*
 * Pairs a cost type with a float amount as two public fields.
 */
using System;
using LanvaTia.App.InAppPurchaser.Interface;

namespace LanvaTia.App.InAppPurchaser.Data
{
    public class ProductCostData
    {
        public ProductCostType Type;
        public float Value;
    }
}
