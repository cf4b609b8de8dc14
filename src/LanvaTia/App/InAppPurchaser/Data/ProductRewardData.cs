/*
 * Pairs a reward type with a float amount as two public fields.
 */
using System;
using LanvaTia.App.InAppPurchaser.Interface;

namespace LanvaTia.App.InAppPurchaser.Data
{
    public class ProductRewardData
    {
        public ProductRewardType Type;
        public float Value;
    }
}
