/*
 * Callback type that receives a PageListItem and returns nothing.
 */
namespace PelbeDex
{
    public delegate void ChangePageDelegate (PageListItem newpage);
}
