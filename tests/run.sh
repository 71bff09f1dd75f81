#!/bin/bash
# Builds the whole suite and runs the tests under Mono, with a temporary HOME (Mono keeps the
# registry under it) and a display (Xvfb is started when none is set).
set -e
cd "$(dirname "$0")/.."
dotnet build MivaTro.slnx -nologo -v q
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
export HOME="$(mktemp -d)"
export MONO_REGISTRY_PATH="$HOME/machine-registry"
if [ -z "$DISPLAY" ]; then
  Xvfb :97 -screen 0 1024x768x24 >/dev/null 2>&1 &
  XVFB=$!
  trap 'kill $XVFB' EXIT
  export DISPLAY=:97
  sleep 1
fi
mono "$RUNNER" tests/bin/Debug/net48/Tests.dll -parallel none -noshadow "$@"
