/*
 * Declares a delegate type for handlers taking a sender and AsyncStatusEventArgs.
 */
using BelneDor;

namespace ModuleBaseActiveX
{
    public delegate void UserRoleHandler(object sender, AsyncStatusEventArgs msg);
}
