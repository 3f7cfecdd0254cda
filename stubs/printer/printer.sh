#!/bin/sh
# Stand-in for the serial printer on COM4 that frmPrint writes the driver delivery report to.
# socat makes a pseudo-terminal, links it as <port> (Mono opens the port name as a path, so a link
# named COM4 in the program's working folder serves) and appends all that is printed to <file>.
# The program must run with libttymodem.so (ttymodem.c) preloaded.
# Usage: printer.sh <port> <file>      e.g. printer.sh /application/tpd/COM4 /tmp/printer.txt
port=$1
file=$2
while true; do
    socat -u pty,raw,echo=0,link="$port",ignoreeof OPEN:"$file",creat,append || exit 1
done
