#!/usr/bin/env bash
# Builds, starts the lesson service stand-in and runs the program under Mono on the current X display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Home4English.slnx
mono stubs/LessonServer/bin/Debug/net48/LessonServer.exe --lessons stubs/lessons &
server=$!
trap 'kill $server' EXIT
MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit MONO_PATH="$PWD/stubs/mono-webkit/bin/Debug/net48" mono src/bin/Debug/net48/Home4English.exe
