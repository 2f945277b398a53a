using System.Collections.Generic;

namespace RalsaRo
{
    /// <summary>
    /// The queue of requests on one port: one request is on the wire at a time
    /// </summary>
    public class InterfaceRequestList
    {
        private PelbemexInterface _port_interface;
        private Queue<InterfaceRequest> _queue;
        private InterfaceRequest _current;      // the request on the wire, or null

        #region Constructors
        public InterfaceRequestList(PelbemexInterface port_interface)
        {
            _port_interface = port_interface;
            _queue = new Queue<InterfaceRequest>();
            _current = null;
        }
        #endregion Constructors

        /// <summary>
        /// queue a request; thread-safe, may be called from a done callback
        /// </summary>
        /// <param name="request">the request to send after those already queued</param>
        public void Add(InterfaceRequest request)
        {
            lock (_queue)
            {
                _queue.Enqueue(request);
            }
        }

        /// <summary>
        /// One non-blocking step: hand back a finished request, then start the next one
        /// </summary>
        public void Process()
        {
            if (_current != null)
            {
                // mode goes back to idle only after return_code is set, so read mode first
                if (_port_interface.GetMode() != Interface_Modes.M_MB_IDLE)
                    return;
                Interface_Returns result = _port_interface.GetStatus();
                if (result == Interface_Returns.R_MB_INIT)
                    return;

                InterfaceRequest finished = _current;
                _current = null;
                finished.result = result;
                if (finished.done != null)
                    finished.done(finished);
            }

            lock (_queue)
            {
                if (_queue.Count == 0)
                    return;
                _current = _queue.Dequeue();
            }
            _port_interface.SendRequest(_current);
        }
    }
}
