/*
 * Declares a Manager subclass that adds no members of its own.
 */
using UnityEngine;

public class PortalController : Manager
{
}
