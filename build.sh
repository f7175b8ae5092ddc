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
# Each run tests a copy of the output folder with a registry ($HOME, where Mono keeps it) and a
# temporary folder of its own, so that runs at the same time share no filters, keys or files.
run=$(mktemp -d)
trap 'rm -rf "$run"' EXIT
cp -a tests/bin/Debug/net48/. "$run"
cd "$run"
export HOME="$run/home" TMPDIR="$run/tmp" && mkdir -p "$HOME" "$TMPDIR"
cmd="mono xunit.console.exe ArtWaver.Tests.dll -parallel none -noshadow"
if [ -n "${DISPLAY:-}" ]; then $cmd; else xvfb-run -a -s "-screen 0 1280x1024x24" $cmd; fi
