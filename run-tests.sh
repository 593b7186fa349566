#!/usr/bin/env bash
# Builds the program, its stand-ins and its tests, and runs all tests under Mono: the lesson
# service stand-in is started for them and stopped after, and Xvfb gives the display where none is set.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Home4English.slnx
mono stubs/LessonServer/bin/Debug/net48/LessonServer.exe --lessons stubs/lessons &
server=$!
trap 'kill $server' EXIT
for i in $(seq 100); do (echo > /dev/tcp/localhost/1865) 2>/dev/null && break; sleep 0.2; done
export MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit MONO_PATH="$PWD/stubs/mono-webkit/bin/Debug/net48"
if [ -n "${DISPLAY:-}" ]; then
  dotnet test Home4English.slnx --no-build
else
  xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test Home4English.slnx --no-build
fi
