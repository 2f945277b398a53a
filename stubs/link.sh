#!/bin/sh
# Stand-in for the serial link of a sensor: a pty pair whose ends are the links A and B
# (e.g. stubs/link.sh /tmp/ttyPC /tmp/ttySensor). Runs in the foreground; Ctrl-C ends it.
if [ $# -ne 2 ]; then echo "usage: $0 LINK_A LINK_B" >&2; exit 2; fi
exec socat -d -d pty,raw,echo=0,link="$1" pty,raw,echo=0,link="$2"
