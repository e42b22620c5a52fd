#!/bin/sh
# Stand-in for the Windows shutdown command ("shutdown.exe -s -t 0") that FormAutoClosePC runs
# when the timed shutdown's countdown ends. It powers nothing off: it only records the request,
# one line per call (time and arguments), in $SHUTDOWN_LOG (default: shutdown.log beside this
# script) and prints the same line.
log="${SHUTDOWN_LOG:-$(dirname "$0")/shutdown.log}"
line="$(date '+%Y-%m-%d %H:%M:%S') shutdown $*"
echo "$line" >> "$log"
echo "$line"
