/*
 * An empty Unity component in the ElbeRix namespace; it adds nothing to MonoBehaviour.
 */
using UnityEngine;

namespace ElbeRix
{
    public class BaseRankItem : MonoBehaviour
    {
    }
}
