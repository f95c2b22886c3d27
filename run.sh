#!/usr/bin/env bash
# Starts one program of the product from its run folder, which holds the shipped files under the
# literal Windows names the code opens.
#   ./run.sh agent                     the agent (003), in the "renvilor" network namespace
#   ./run.sh sender                    the sender (004), in the same network namespace
#   ./run.sh LoadDBExec <data file>    the loader (002), in the agent's run folder
set -eu
here=$(cd "$(dirname "$0")" && pwd)
bin=bin/Debug/net48
x86='C:\Program Files (x86)\Lorvolin'
agent="$here/RENVILOR_DB_Receive/$bin"
dotnet build "$here/RENVILOR.sln" -v q -nologo >/dev/null

# lays out run/NAME from a build folder; data files are copied only where none are there yet
layout() {
  mkdir -p "$here/run/$1"; cd "$here/run/$1"
  cp -p "$2"/*.exe "$2"/*.dll "$2"/*.config "$2"/LoadDBExec . 2>/dev/null || true
  cp -n "$here/ZenviNia/data/Language.csv" "$x86\\renvilor_Sync\\Language.csv"
}

display() {
  if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:99
    [ -e /tmp/.X11-unix/X99 ] || { Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 & sleep 1; }
    pgrep -x trayer >/dev/null || { trayer --edge top --align right >/dev/null 2>&1 & }
  fi
  "$here/stubs/lan.sh"
}

case "${1:-}" in
  agent)
    layout agent "$agent"
    xml="$x86\\RENVILOR_Agent\\RENVILOR_Agent.xml"
    cp -n "$here/RENVILOR_DB_Receive/data/RENVILOR_Agent.xml" "$xml"
    # the host application stand-in lives in the run folder; the agent starts it again from there
    cp -p "$here/stubs/cyretix300ope/$bin/bundle/cyretix300ope.exe" .
    perl -0pi -e "s|<ApplicationProgramDirectory>\\s*</ApplicationProgramDirectory>|<ApplicationProgramDirectory>$PWD</ApplicationProgramDirectory>|" "$xml"
    display
    pgrep -f 'cyretix300ope[.]exe' >/dev/null || { ip netns exec renvilor ./cyretix300ope.exe & }
    exec ip netns exec renvilor mono RENVILOR_DB_Receive.exe ;;
  sender)
    layout sender "$here/ZenviNia/$bin"
    for f in RENVILOR_Sync.xml RENVILOR_SubPC.xml; do
      cp -n "$here/ZenviNia/data/$f" "$x86\\renvilor_Sync\\$f"
    done
    display
    exec ip netns exec renvilor mono ZenviNia.exe ;;
  LoadDBExec)
    shift; layout agent "$agent"
    exec mono LoadDBExec.exe "$@" ;;
  *) echo "usage: $0 agent | sender | LoadDBExec <data file>" >&2; exit 2 ;;
esac
