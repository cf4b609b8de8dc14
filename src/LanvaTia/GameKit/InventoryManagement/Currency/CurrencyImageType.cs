/*
 * Three currency image sizes: SMALL, MEDIUM and LARGE.
 */
using UnityEngine;

namespace LanvaTia.GameKit.InventoryManagement.Currency
{
    public enum CurrencyImageType
    {
        SMALL,
        MEDIUM,
        LARGE
    }
}
