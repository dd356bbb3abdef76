#!/usr/bin/env bash
# Builds and runs the tests on a virtual X display with a window manager (the capture overlay is
# maximized) and a compositor (the overlay is see-through), the program's files in a folder of
# their own.
set -e
cd "$(dirname "$0")/.."
export XDG_CONFIG_HOME="$(mktemp -d)"
exec xvfb-run -a -s "-screen 0 1280x800x24" bash -c '
  openbox & xcompmgr & sleep 1
  dotnet test OCR_Capture.slnx "$@"; status=$?
  kill %1 %2; exit $status' bash "$@"
