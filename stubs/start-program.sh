#!/usr/bin/env bash
# Starts the program the way a user on a domain computer would: the test domain and the SMTP
# sink up (services.sh), the logon environment set, a display (Xvfb :99 when none is set),
# then bin/ADCleaner.exe under Mono. Build first: dotnet build ADCleaner.sln
set -euo pipefail
root=$(dirname "$(dirname "$(readlink -f "$0")")")
eval "$(bash "$root/stubs/services.sh")"
if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:99
  pgrep -f "Xvfb :99" >/dev/null || { Xvfb :99 -screen 0 1280x900x24 >/dev/null 2>&1 & sleep 1; }
  echo "start-program.sh: no display set; the window is on Xvfb $DISPLAY" >&2
fi
cd "$root/bin"
MONO_IOMAP=all exec mono ADCleaner.exe
