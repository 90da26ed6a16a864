/*
 * Delegate shapes for edit requests, form handling and generic calls through a proxy or directly
 * to a service.
 */
using System.Windows.Forms;

namespace Garrirel.Integration.Framework
{
    public delegate MessageResult EditRequestDelegate(int type, string id, IWin32Window parentWin);

    public delegate void FormHandler(Form form);

    public delegate TMessage ProxyInvokationDelegate<TService, TMessage>(TService proxy, TMessage request);

    public delegate TResponse ServiceInvokationDelegate<TRequest, TResponse>(TRequest request);
}
