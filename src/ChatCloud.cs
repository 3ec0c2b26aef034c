/*
 * Empty MonoBehaviour base that the chat cloud components derive from.
 */
using UnityEngine;

public class ChatCloud : MonoBehaviour
{

}
