namespace Telvinia.Drawing.GDI
{
}
