#!/usr/bin/env bash
# Builds the whole tree (controls, example, editor, native stand-ins, tests) and runs the tests
# under Mono, inside Xvfb when there is no display.
# Usage: ./build.sh          build and test
#        ./build.sh build    build only
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build ArtWaver.sln -c Debug -nologo -v q
[ "${1:-}" = build ] && exit 0
cd tests/bin/Debug/net48
# Mono keeps its registry under $HOME: the tests get one of their own.
export HOME="$PWD/home" && mkdir -p "$HOME"
cmd="mono xunit.console.exe ArtWaver.Tests.dll -parallel none -noshadow"
if [ -n "${DISPLAY:-}" ]; then $cmd; else xvfb-run -a -s "-screen 0 1280x1024x24" $cmd; fi
