/*
 * Callback type with the usual sender and EventArgs event-handler signature.
 */
using System;
namespace PelbeDex
{
    public delegate void Click(object sender, EventArgs e);
}
