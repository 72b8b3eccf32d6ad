/*
 * Plain record of one device: name, identifier and a source type byte.
 */
using System;

namespace JalneLin.Remote
{
    public class Device
    {
        public Device()
        {
        }
        public System.String name;
        public System.String identifier;
        public byte sourceType;
    }
}
