/*
 * Empty component that EquipmentUIManager finds by type to locate its stat texts.
 */
using UnityEngine;

public class PlayerStatAmountUI : MonoBehaviour
{
}
